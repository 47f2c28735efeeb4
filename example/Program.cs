// The example host: does SMath Studio's part for the plug-in, and no more.
namespace Example
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using ClipboardRegion;
	using SMath.Control;
	using SMath.Manager;
	using SMath.Math;

	/// <summary>
	/// Loads the plug-in, inserts its region and shows it in a window.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Starts the host: <c>Example.exe INPUT [NAME:=VALUE ...]</c>.
		/// </summary>
		/// <param name="args">The region's input, then the worksheet's definitions.</param>
		[STAThread]
		public static void Main(string[] args)
		{
			// The plug-in is disposed only after Application.Run returns, that is, once the window
			// has closed.
			using (Implementer plugin = new Implementer())
			{
				plugin.Initialize();
				MenuButton button = plugin.MenuItems[0];
				Console.WriteLine("plug-in {0}: menu button '{1}' ({2}), requires {3} {4}", plugin.TagName, button.Text, button.Behavior, plugin.Dependences[0].Title, plugin.Dependences[0].Version);

				MenuButtonArgs pressed = new MenuButtonArgs();
				button.Action(pressed);
				// The button's action fills in the pressed arguments' current region, and the cast
				// throws if that region is not a RegionEvaluable.
				RegionEvaluable region = (RegionEvaluable)pressed.CurrentRegion;
				// At least one argument is required, or indexing args throws.
				region.Terms = Converter.ToTerms(args[0]);
				Store store = new Store();
				for (int i = 1; i < args.Length; i++)
				{
					// A limit of two splits only at the first ":=", so "a:=b:=c" defines a as
					// "b:=c"; an argument without ":=" makes definition[1] throw.
					string[] definition = args[i].Split(new string[] { ":=" }, 2, StringSplitOptions.None);
					store.AddDefinition(definition[0], Converter.ToTerms(definition[1]), new Term[0]);
				}

				Form form = new Form { Text = "ClipboardRegion example", ClientSize = new Size(360, 80), KeyPreview = true };
				// The region sits 20 pixels in from the corner, and its size is read only this
				// once.
				Rectangle bounds = new Rectangle(new Point(20, 20), region.Size);
				IClipboardManager clipboard = new ClipboardManager();
				// The region evaluates against the store, then the input is printed beside its
				// preprocessed terms.
				Action evaluate = () =>
				{
					region.OnEvaluation(store);
					Console.WriteLine("{0} = {1}", args[0], Converter.ToString(Decision.Preprocessing(region.Terms, ref store)));
				};
				// Moves form coordinates into region coordinates, so a click at (25, 30) arrives
				// as (5, 10).
				Func<MouseEventArgs, MouseEventArgs> local = e => new MouseEventArgs(e.Button, e.Clicks, e.X - bounds.X, e.Y - bounds.Y, e.Delta);

				region.Invalidated += form.Invalidate;
				region.EvaluationRequested += value => evaluate();
				region.StatusChanged += status => Console.WriteLine("status: " + status);
				region.ErrorShown += (error, index, term) => Console.WriteLine("error at term {0} '{1}': {2}", index, term.Text, error.Message);
				form.Paint += (sender, e) =>
				{
					region.OnPaint(new PaintEventArgs(e.Graphics, bounds));
					// The text goes 8 pixels right of the region or 4 pixels below it.
					Point description = region.DescriptionLocation == ElementPosition.Right ? new Point(bounds.Right + 8, bounds.Top) : new Point(bounds.Left, bounds.Bottom + 4);
					e.Graphics.DrawString(Converter.ToString(region.Terms), form.Font, Brushes.Black, description);
				};
				form.MouseMove += (sender, e) =>
				{
					region.Focused = bounds.Contains(e.Location);
					form.Cursor = region.GetCursorType(local(e)) == CursorType.ArrowCursor ? Cursors.Arrow : Cursors.IBeam;
				};
				form.MouseDown += (sender, e) => region.OnMouseDown(local(e));
				form.KeyDown += (sender, e) =>
				{
					// KeyPreview, set when the form is created, lets the form see these keys
					// first.
					if (e.Control && e.KeyCode == Keys.C)
						region.Copy(clipboard);
					else if (e.Control && e.KeyCode == Keys.V)
						region.Paste(clipboard);
				};

				// Prints one result before the window opens.
				evaluate();
				Application.Run(form);
			}
		}
	}
}
