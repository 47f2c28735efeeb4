namespace ClipboardRegion.Tests
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml;
	using SMath.Control;
	using SMath.Manager;
	using SMath.Math;
	using Xunit;

	/// <summary>
	/// The jobs of ../shared/JOBS.md, run through <see cref="Implementer"/> as a host joins it.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// Heights inside the region that fall on the upper (export) and lower (import) arrow when
		/// x is 2; at x = 30 no arrow is hit (see HoversAndPaints).
		/// </summary>
		private const int UpperArrow = 4, LowerArrow = 24;

		private readonly List<string> statuses = new List<string>();
		private readonly List<Exception> errors = new List<Exception>();
		/// <summary>
		/// Not readonly, because Value passes it by ref to Decision.Preprocessing.
		/// </summary>
		private Store store = new Store();

		#region Host

		/// <summary>
		/// Inserts a region with the menu button, gives it its input and evaluates it on request.
		/// </summary>
		private ClipboardRegion Insert(string input)
		{
			Implementer plugin = new Implementer();
			plugin.Initialize();
			MenuButtonArgs args = new MenuButtonArgs();
			plugin.MenuItems[0].Action(args);
			ClipboardRegion region = (ClipboardRegion)args.CurrentRegion;
			region.Terms = Converter.ToTerms(input);
			region.StatusChanged += this.statuses.Add;
			region.ErrorShown += (error, index, term) => this.errors.Add(error);
			// The test evaluates against its own store in place of the host, so an import can
			// define the input's variable where Value can read it.
			region.EvaluationRequested += value => region.OnEvaluation(this.store);
			return region;
		}

		private static void Click(RegionBase region, int y)
		{
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, 2, y, 0);
			// The region chooses its arrow when the pointer hovers (ImportWithoutDataIsAnError
			// relies on this), so the hover has to come before the press.
			region.GetCursorType(e);
			region.OnMouseDown(e);
		}

		private static Bitmap Paint(RegionBase region, int x, int y)
		{
			// Hover first so that the arrow under (x, y) is drawn lit; the 48 x 32 bitmap matches
			// the region's fixed size.
			region.GetCursorType(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
			Bitmap bitmap = new Bitmap(48, 32);
			using (Graphics graphics = Graphics.FromImage(bitmap))
				region.OnPaint(new PaintEventArgs(graphics, region.InnerBounds));
			return bitmap;
		}

		private string Value(string name)
		{
			// A name with no definition comes back as itself, so a result of "X" means the import
			// defined nothing.
			return Converter.ToString(Decision.Preprocessing(Converter.ToTerms(name), ref this.store));
		}
		#endregion

		/// <summary>J1: the plug-in loads with its tag, menu button and dependence.</summary>
		[Fact]
		public void LoadsThePlugIn()
		{
			using (Implementer plugin = new Implementer())
			{
				plugin.Initialize();
				Assert.Equal("clipboard", plugin.TagName);
				MenuButton button = Assert.Single(plugin.MenuItems);
				Assert.Equal("Clipboard Region", button.Text);
				Assert.Equal(MenuButtonBehavior.Toggle, button.Behavior);
				AssemblyInfo dependence = Assert.Single(plugin.Dependences);
				Assert.Equal("SMath Studio 0.96", dependence.Title + " " + dependence.Version);
				Assert.Empty(plugin.SupportedClipboardFormats);
				Assert.Empty(plugin.DragAndDropFileTypes);
				Assert.Empty(plugin.GetContextMenuItems(new MenuContext()));
			}
		}

		/// <summary>J2: the menu button inserts a region of fixed size, its input #, that clones.</summary>
		[Fact]
		public void InsertsARegion()
		{
			ClipboardRegion region = this.Insert("#");
			Assert.Equal(new Size(48, 32), region.Size);
			region.Terms = Converter.ToTerms("A");
			RegionEvaluable copy = (RegionEvaluable)region.Clone();
			Assert.NotSame(region, copy);
			Assert.Equal("A", Converter.ToString(copy.Terms));
			// A region made by CreateNew starts with the input "#", like one inserted from the
			// menu.
			Assert.Equal("#", Converter.ToString(((RegionEvaluable)new Implementer().CreateNew()).Terms));
		}

		/// <summary>J3: an empty input shows a syntax error and empties the data.</summary>
		[Fact]
		public void EmptyInputIsAnError()
		{
			ClipboardRegion region = this.Insert("#");
			region.OnEvaluation(this.store);
			Assert.IsType<EvaluationException>(Assert.Single(this.errors));
			Assert.Equal("SyntaxError", this.errors[0].Message);
			Assert.Equal(string.Empty, region.Data);
		}

		/// <summary>J4: a matrix is exported as a table, and a click on the upper arrow puts it in the clipboard.</summary>
		[Fact]
		public void ExportsAMatrix()
		{
			// The four elements come before the row and column counts (2, 2). The export writes
			// them row by row, with a tab between cells and \n between rows.
			this.store.AddDefinition("A", Converter.ToTerms("mat(1,2,3,4,2,2)"), new Term[0]);
			ClipboardRegion region = this.Insert("A");
			region.OnEvaluation(this.store);
			Assert.Equal("1\t2\n3\t4", region.Data);
			Click(region, UpperArrow);
			Assert.Equal("1\t2\n3\t4", Clipboard.GetText());
			Assert.Equal("Data sent to clipboard.", Assert.Single(this.statuses));
		}

		/// <summary>J4: strings, scalars and powers of ten.</summary>
		[Theory]
		[InlineData("\"hello\"", "hello")]
		[InlineData("B", "7")]
		[InlineData("mat(1.5*10^-5,2*10^3,1,2)", "1.5E-5\t2E+3")]
		public void ExportsValues(string input, string data)
		{
			this.store.AddDefinition("B", Converter.ToTerms("7"), new Term[0]);
			ClipboardRegion region = this.Insert(input);
			region.OnEvaluation(this.store);
			Assert.Equal(data, region.Data);
		}

		/// <summary>J5: a click on the lower arrow imports a table and defines the input's variable.</summary>
		[Fact]
		public void ImportsATable()
		{
			// Windows line ends and a trailing newline must still give a 2 x 2 matrix, not a
			// third, empty row.
			Clipboard.SetText("1\t2\r\n3\t4\r\n");
			ClipboardRegion region = this.Insert("X");
			Click(region, LowerArrow);
			Assert.Equal("mat(1,2,3,4,2,2)", region.Data);
			Assert.Equal("mat(1,2,3,4,2,2)", this.Value("X"));
			Assert.Equal("Data retrieved from the clipboard.", Assert.Single(this.statuses));
		}

		/// <summary>J5: text cells, single values, and a table with an empty cell, which defines nothing.</summary>
		[Theory]
		[InlineData("a\t1", "mat(\"a\",1,1,2)")]
		[InlineData("-1\t.5", "mat(-1,.5,1,2)")]
		[InlineData("2.5E3", "2.5*10^3")]
		[InlineData("total", "\"total\"")]
		[InlineData("1\t\t3\n4\t5\t6", "X")]
		public void ImportsCellsAndValues(string clipboard, string value)
		{
			Clipboard.SetText(clipboard);
			ClipboardRegion region = this.Insert("X");
			Click(region, LowerArrow);
			Assert.Equal(value, this.Value("X"));
			// A row with an empty cell gives a status starting "Unexpected error: " and leaves X
			// undefined.
			Assert.StartsWith(value == "X" ? "Unexpected error: " : "Data retrieved", Assert.Single(this.statuses));
		}

		/// <summary>J5: an import evaluation without data shows what went wrong.</summary>
		[Fact]
		public void ImportWithoutDataIsAnError()
		{
			ClipboardRegion region = this.Insert("X");
			// Hovering over the lower arrow selects import, so the evaluation that follows tries
			// to import with no data.
			region.GetCursorType(new MouseEventArgs(MouseButtons.None, 0, 2, LowerArrow, 0));
			region.OnEvaluation(this.store);
			Assert.StartsWith("Something goes wrong.", Assert.Single(this.errors).Message);
		}

		/// <summary>J6: the host's copy turns matrices and strings in the clipboard into text.</summary>
		[Theory]
		[InlineData("mat(1,2,3,4,2,2)", "1\t2\n3\t4")]
		[InlineData("sys(1,2,2,1)", "1\n2")]
		[InlineData("\"abc\"", "abc")]
		public void CopiesToText(string clipboard, string text)
		{
			Clipboard.SetText(clipboard);
			Assert.True(this.Insert("#").Copy(new ClipboardManager()));
			Assert.Equal(text, Clipboard.GetText());
			Assert.Equal("Data sent to clipboard.", Assert.Single(this.statuses));
		}

		/// <summary>J7: the host's paste turns a table into a matrix, and a value into the input's definition.</summary>
		[Fact]
		public void PastesTablesAndValues()
		{
			ClipboardRegion region = this.Insert("Y");
			Clipboard.SetText("1\t-2\n3\t.4");
			Assert.True(region.Paste(new ClipboardManager()));
			Assert.Equal("mat(1,-2,3,.4,2,2)", Clipboard.GetText());

			// With no hover, the first paste turned the table into matrix text in the clipboard.
			// Hovering over the lower arrow makes this paste define Y instead.
			region.GetCursorType(new MouseEventArgs(MouseButtons.None, 0, 2, LowerArrow, 0));
			Clipboard.SetText("2.5E3");
			region.Paste(new ClipboardManager());
			Assert.Equal("2.5*10^3", this.Value("Y"));
			Assert.Equal(new[] { "Data retrieved from the clipboard.", "Data retrieved from the clipboard." }, this.statuses);
		}

		/// <summary>J8: hovering selects an arrow, drawn lit while focused, and a clipboard holding the data is drawn full.</summary>
		[Fact]
		public void HoversAndPaints()
		{
			this.store.AddDefinition("B", Converter.ToTerms("7"), new Term[0]);
			ClipboardRegion region = this.Insert("B");
			// The hovered arrow is drawn lit only while the region is focused.
			region.Focused = true;
			Assert.Equal(CursorType.ArrowCursor, region.GetCursorType(new MouseEventArgs(MouseButtons.None, 0, 2, LowerArrow, 0)));
			Assert.Equal(CursorType.Default, region.GetCursorType(new MouseEventArgs(MouseButtons.None, 0, 30, UpperArrow, 0)));
			// The painted pixel at (8, y) is compared with the first pixel of the expected image.
			Assert.Equal(Resources.arrow_in_over.GetPixel(0, 0), Paint(region, 2, UpperArrow).GetPixel(8, UpperArrow));
			Assert.Equal(Resources.arrow_out_over.GetPixel(0, 0), Paint(region, 2, LowerArrow).GetPixel(8, LowerArrow));
			Bitmap none = Paint(region, 30, UpperArrow);
			Assert.Equal(Resources.arrow_in.GetPixel(0, 0), none.GetPixel(8, UpperArrow));
			// Before any evaluation, the clipboard picture is the empty one.
			Assert.Equal(Resources.clipboard_empty.GetPixel(0, 0), none.GetPixel(32, 16));
			region.OnEvaluation(this.store);
			// The clipboard text now equals the region's data ("7" from B), so the full picture is
			// drawn.
			Clipboard.SetText("7");
			Assert.Equal(Resources.clipboard_table.GetPixel(0, 0), Paint(region, 30, UpperArrow).GetPixel(32, 16));
		}

		/// <summary>J9: the input is saved and loaded.</summary>
		[Fact]
		public void SavesAndLoads()
		{
			StringWriter text = new StringWriter();
			this.Insert("A").ToXml(new XmlTextWriter(text), new FileParsingContext());
			RegionBase loaded = new Implementer().CreateNew();
			loaded.FromXml(new XmlTextReader(new StringReader(text.ToString())), new FileParsingContext());
			Assert.Equal("A", Converter.ToString(((RegionEvaluable)loaded).Terms));
		}

		/// <summary>J10: a viewer shows the region in a collapsed control.</summary>
		[Fact]
		public void ShowsInAViewer()
		{
			ClipboardRegion region = this.Insert("#");
			Control control = new Control();
			bool showOrdinal = true;
			Assert.True(region.CreateControlContent(control, ref showOrdinal));
			region.UpdateLayout();
			// A width of 0 is what shows the control as collapsed.
			Assert.Equal(0, control.Width);
		}
	}
}
