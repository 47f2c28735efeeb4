// Stand-in for SMath Studio's library SMath.Controls (not served by any registry): the regions of a
// worksheet, which hand their invalidation, evaluation requests, status and errors to the host.
namespace SMath.Control
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using SMath.Manager;
	using SMath.Math;

	/// <summary>
	/// Cursor shown over a region.
	/// </summary>
	public enum CursorType
	{
		Default,
		ArrowCursor
	}

	/// <summary>
	/// Where an element stands beside a region.
	/// </summary>
	public enum ElementPosition
	{
		Bottom,
		Right
	}

	/// <summary>
	/// A region of a worksheet.
	/// </summary>
	public abstract class RegionBase
	{
		private Size size;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RegionBase"/> class.
		/// </summary>
		protected RegionBase()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RegionBase"/> class from an existing one.
		/// </summary>
		/// <param name="region">Source region.</param>
		protected RegionBase(RegionBase region)
		{
			this.size = region.size;
		}
		#endregion

		#region Events

		/// <summary>
		/// Occurs when the region must be drawn again.
		/// </summary>
		public event Action Invalidated;

		/// <summary>
		/// Occurs when the region asks the host to evaluate the worksheet.
		/// </summary>
		public event Action<bool> EvaluationRequested;

		/// <summary>
		/// Occurs when the region reports a status.
		/// </summary>
		public event Action<string> StatusChanged;

		/// <summary>
		/// Occurs when the region shows an error at a term of its input.
		/// </summary>
		public event Action<Exception, int, Term> ErrorShown;
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the size of the region.
		/// </summary>
		public virtual Size Size
		{
			get { return this.size; }
			set { this.size = value; }
		}

		/// <summary>
		/// Gets the bounds of the region in its own coordinates.
		/// </summary>
		public Rectangle InnerBounds
		{
			get { return new Rectangle(Point.Empty, this.Size); }
		}

		/// <summary>
		/// Gets or sets whether the region has the focus.
		/// </summary>
		public virtual bool Focused { get; set; }
		#endregion

		#region Public Methods

		/// <summary>
		/// Makes new copy of this region.
		/// </summary>
		public abstract RegionBase Clone();

		/// <summary>
		/// Draws the region.
		/// </summary>
		public virtual void OnPaint(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Processes the mouse down event, in region coordinates.
		/// </summary>
		public virtual void OnMouseDown(MouseEventArgs e)
		{
		}

		/// <summary>
		/// Returns cursor type for specified mouse position in region coordinates.
		/// </summary>
		public virtual CursorType GetCursorType(MouseEventArgs e)
		{
			return CursorType.Default;
		}

		/// <summary>
		/// Copies the region's data in the clipboard.
		/// </summary>
		public virtual bool Copy(IClipboardManager clipboard)
		{
			return true;
		}

		/// <summary>
		/// Pastes data from the clipboard.
		/// </summary>
		public virtual bool Paste(IClipboardManager clipboard)
		{
			return true;
		}

		/// <summary>
		/// Writes the region to the specified XML writer.
		/// </summary>
		public virtual void ToXml(XmlTextWriter writer, FileParsingContext parsingContext)
		{
		}

		/// <summary>
		/// Loads the region from the specified XML reader.
		/// </summary>
		public virtual void FromXml(XmlTextReader reader, FileParsingContext parsingContext)
		{
		}

		/// <summary>
		/// Asks the host to draw the region again.
		/// </summary>
		public void Invalidate()
		{
			this.Invalidated?.Invoke();
		}

		/// <summary>
		/// Asks the host to evaluate the worksheet.
		/// </summary>
		public void RequestEvaluation(bool value)
		{
			this.EvaluationRequested?.Invoke(value);
		}

		/// <summary>
		/// Shows a status to the user.
		/// </summary>
		public void ChangeStatus(string status)
		{
			this.StatusChanged?.Invoke(status);
		}

		/// <summary>
		/// Shows an error at the term with the index <paramref name="index"/> of the input.
		/// </summary>
		public void ShowError(Exception error, int index, Term term)
		{
			this.ErrorShown?.Invoke(error, index, term);
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// Lays the region out.
		/// </summary>
		protected internal virtual void Resize()
		{
		}
		#endregion
	}

	/// <summary>
	/// A region with a math input that the worksheet evaluates.
	/// </summary>
	public abstract class RegionEvaluable : RegionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RegionEvaluable"/> class, its input the placeholder #.
		/// </summary>
		protected RegionEvaluable()
		{
			this.Terms = new Term[] { new Term("#", TermType.Operand, 0) };
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RegionEvaluable"/> class from an existing one.
		/// </summary>
		/// <param name="region">Source region.</param>
		protected RegionEvaluable(RegionEvaluable region)
			: base(region)
		{
			this.Terms = (Term[])region.Terms.Clone();
			this.DescriptionLocation = region.DescriptionLocation;
			this.FixedLayout = region.FixedLayout;
		}

		/// <summary>
		/// Gets or sets the math input.
		/// </summary>
		public Term[] Terms { get; set; }

		/// <summary>
		/// Gets or sets where the description stands.
		/// </summary>
		public ElementPosition DescriptionLocation { get; set; }

		/// <summary>
		/// Gets or sets whether the region keeps its layout.
		/// </summary>
		public bool FixedLayout { get; set; }

		/// <summary>
		/// Evaluates the region using the specified <paramref name="store"/>.
		/// </summary>
		public abstract void OnEvaluation(Store store);
	}

	/// <summary>
	/// A region drawn by a canvas of type <typeparamref name="T"/>.
	/// </summary>
	public abstract class RegionHolder<T> : RegionEvaluable
		where T : RegionEvaluable, new()
	{
		/// <summary>
		/// The canvas.
		/// </summary>
		protected T canv;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RegionHolder{T}"/> class.
		/// </summary>
		protected RegionHolder()
		{
			this.canv = new T();
			this.canv.Invalidated += this.Invalidate;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RegionHolder{T}"/> class from an existing one.
		/// </summary>
		/// <param name="region">Source region.</param>
		protected RegionHolder(RegionHolder<T> region)
			: base(region)
		{
			this.canv = (T)region.canv.Clone();
			this.canv.Invalidated += this.Invalidate;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the size, the canvas's.
		/// </summary>
		public override Size Size
		{
			get
			{
				this.canv.Resize();
				return this.canv.Size;
			}
			set { this.canv.Size = value; }
		}

		/// <summary>
		/// Gets or sets whether the region, and its canvas, has the focus.
		/// </summary>
		public override bool Focused
		{
			get { return this.canv.Focused; }
			set { this.canv.Focused = value; }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Draws the canvas.
		/// </summary>
		public override void OnPaint(PaintEventArgs e)
		{
			this.canv.OnPaint(e);
		}

		/// <summary>
		/// Passes the mouse down event to the canvas.
		/// </summary>
		public override void OnMouseDown(MouseEventArgs e)
		{
			this.canv.OnMouseDown(e);
		}

		/// <summary>
		/// Returns the canvas's cursor type.
		/// </summary>
		public override CursorType GetCursorType(MouseEventArgs e)
		{
			return this.canv.GetCursorType(e);
		}

		/// <summary>
		/// Writes the input as text.
		/// </summary>
		public override void ToXml(XmlTextWriter writer, FileParsingContext parsingContext)
		{
			writer.WriteElementString("input", Converter.ToString(this.Terms));
		}

		/// <summary>
		/// Reads the input as text.
		/// </summary>
		public override void FromXml(XmlTextReader reader, FileParsingContext parsingContext)
		{
			this.Terms = Converter.ToTerms(reader.ReadElementString("input"));
		}
		#endregion
	}

	/// <summary>
	/// A region that a viewer shows.
	/// </summary>
	public interface IRegionForViewer
	{
		bool CreateControlContent(Control control, ref bool showOrdinal);

		void UpdateLayout();
	}
}
