using System.Drawing;
using System.Windows.Forms;
using SMath.Control;
using SMath.Manager;
using SMath.Math;

namespace ClipboardRegion
{
	/// <summary>
	/// Draws two stacked arrow buttons left of a clipboard image and records in SelectedAction
	/// which button the mouse is over, so the holding region can choose between import and export.
	/// </summary>
	internal class ClipboardCanvas : RegionEvaluable
	{
		#region Properties

		/// <summary>
		/// If the Region is over the one of the buttons.
		/// </summary>

		public enum SelectedActionType
		{
			None,
			Import,
			Export
		}

		/// <summary>
		/// Set only by IsOverTheRegion; None whenever the mouse is off the arrow column.
		/// </summary>
		internal SelectedActionType SelectedAction;

		internal string Data
		{
			get;
			set;
		}

		internal Brush BackgroundBrush = new SolidBrush(Color.FromArgb(255, 10, 10, 10));
		/// <summary>
		/// The arrows share one column of arrow_out's width left of the clipboard image; the height
		/// is the clipboard image's alone, so both stacked arrows must fit in it.
		/// </summary>
		internal Size GlobalSize = new Size(Resources.clipboard_empty.Size.Width + Resources.arrow_out.Width, Resources.clipboard_empty.Size.Height);
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ClipboardCanvas"/> class.
		/// </summary>
		public ClipboardCanvas()
		{
			base.Size = GlobalSize;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ClipboardCanvas"/> class from an existing one.
		/// </summary>
		/// <param name="region">Source region.</param>
		public ClipboardCanvas(ClipboardCanvas region)
			: base(region)
		{
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="e">The event data</param>
		public override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			// Everything is drawn from ClipRectangle's origin but sized by the region itself, so
			// the layout assumes the clip starts at the region's top-left corner.
			e.Graphics.FillRectangle(BackgroundBrush, e.ClipRectangle.X, e.ClipRectangle.Y, this.InnerBounds.Width, this.InnerBounds.Height);

			e.Graphics.DrawImage(Resources.arrow_in, e.ClipRectangle.Location);
			e.Graphics.DrawImage(Resources.arrow_out, e.ClipRectangle.Location.X, e.ClipRectangle.Location.Y + Resources.arrow_out.Height);
			e.Graphics.DrawImage(Resources.clipboard_empty, e.ClipRectangle.Location.X + Resources.arrow_out.Width, e.ClipRectangle.Location.Y);
			
			// Export highlights the upper arrow (arrow_in) and Import the lower one (arrow_out),
			// matching the halves tested in IsOverTheRegion.
			if ((this.Focused) && (SelectedAction == ClipboardCanvas.SelectedActionType.Export))
			{
				e.Graphics.DrawImage(Resources.arrow_in_over, e.ClipRectangle.Location);
			}
			else if ((this.Focused) && (SelectedAction == ClipboardCanvas.SelectedActionType.Import))
			{
				e.Graphics.DrawImage(Resources.arrow_out_over, e.ClipRectangle.Location.X, e.ClipRectangle.Location.Y + Resources.arrow_out.Height);
			}

			// The filled clipboard image shows only while the system clipboard text equals Data
			// exactly, which an empty or null Data never does; the clipboard is read on every
			// paint.
			if ((!string.IsNullOrEmpty(this.Data)) && (Clipboard.GetText() == this.Data))
			{
				e.Graphics.DrawImage(Resources.clipboard_table, e.ClipRectangle.Location.X + Resources.arrow_out.Width, e.ClipRectangle.Y);
			}

			
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Keeps the region at its fixed size.
		/// </summary>
		protected override void Resize()
		{
			// Any size set from outside is replaced here, so the region keeps GlobalSize.
			base.Size = GlobalSize;
		}

		/// <summary>
		/// Makes new copy of this region.
		/// </summary>
		/// <returns>New instance.</returns>
		public override RegionBase Clone()
		{
			return new ClipboardCanvas(this);
		}

		/// <summary>
		/// Evaluates the region value using the specified <paramref name="store"/>.
		/// </summary>
		/// <param name="store">Store for evaluation data.</param>
		public override void OnEvaluation(Store store)
		{

		}

		/// <summary>
		/// Returns cursor type for specified mouse position in region coordinates system.
		/// </summary>
		/// <param name="e">Mouse event args.</param>
		/// <returns>Type of cursor.</returns>
		public override CursorType GetCursorType(MouseEventArgs e)
		{
			// IsOverTheRegion also updates SelectedAction and repaints, so this cursor query is
			// what sets the hover state a later mouse-down acts on.
			if (this.IsOverTheRegion(e.Location) == true)
				return CursorType.ArrowCursor;
			else
				return base.GetCursorType(e);
		}

		/// <summary>
		/// Process mouse location to set if it is over the Image.
		/// </summary>
		/// <param name="MouseLocation">Mouse Location.</param>
		/// <returns>Result type.</returns>
		public bool IsOverTheRegion(Point MouseLocation)
		{
			// X from 0 to arrow_in.Width inclusive; Y is split with integer division, e.g. height
			// 49 gives 0..24 for Export and 25..49 for Import. It repaints on every call, even
			// when nothing changed.
			if ((MouseLocation.X >= 0) && (MouseLocation.X <= Resources.arrow_in.Width))
			{
				if ((MouseLocation.Y >= 0) && (MouseLocation.Y <= (this.Size.Height / 2)))
				{
					SelectedAction = ClipboardCanvas.SelectedActionType.Export;
					Invalidate();
					return true;
				}
				else if ((MouseLocation.Y > (this.Size.Height / 2)) && (MouseLocation.Y <= this.Size.Height))
				{
					SelectedAction = ClipboardCanvas.SelectedActionType.Import;
					Invalidate();
					return true;
				}
			}
			SelectedAction = ClipboardCanvas.SelectedActionType.None;
			Invalidate();
			return false;
		}
		#endregion
	}
}
