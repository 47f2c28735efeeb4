using System;

namespace ClipboardRegion
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using System.Xml;
	using SMath.Control;
	using SMath.Manager;
	using SMath.Math;

	/// <summary>
	/// Definitions of a region.
	/// </summary>
	internal class ClipboardRegion : RegionHolder<ClipboardCanvas>, IRegionForViewer
	{
		/// <summary>
		/// The value lives in the canvas so the canvas can compare it with the clipboard when
		/// painting; this property only forwards to it.
		/// </summary>
		public string Data
		{
			get { return base.canv.Data; }
			set { base.canv.Data = value; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ClipboardRegion"/> class.
		/// </summary>
		public ClipboardRegion()
		{
			this.DescriptionLocation = ElementPosition.Right;
			this.FixedLayout = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ClipboardRegion"/> class from an existing one.
		/// </summary>
		/// <param name="region">Source region.</param>
		public ClipboardRegion(ClipboardRegion region)
			: base(region)
		{
		}

		/// <summary>
		/// Makes new copy of this region.
		/// </summary>
		/// <returns>New instance.</returns>
		public override RegionBase Clone()
		{
			return new ClipboardRegion(this);
		}

		/// <summary>
		/// Evaluates the region value using the specified <paramref name="store"/>.
		/// </summary>
		/// <param name="store">Store for evaluation data.</param>
		public override void OnEvaluation(Store store)
		{
			// An input still holding the bare placeholder "#" is a syntax error: Data is cleared
			// and nothing is evaluated.
			for (int i = 0; i < this.Terms.Length; i++)
				if (this.Terms[i].ChildCount == 0 && this.Terms[i].Text == "#")
				{
					this.ShowError(new EvaluationException(Errors.SyntaxError), i, this.Terms[i]);
					this.Data = string.Empty;
					this.Invalidate();
					return;
				}

			Term[] localTerms = Decision.Preprocessing(this.Terms, ref store);

			// The branch follows the hover state at evaluation time: Import only while the lower
			// arrow is selected, otherwise (None or Export) the value is written into Data.
			if (this.canv.SelectedAction == ClipboardCanvas.SelectedActionType.Import)
			{
				// Import needs the input to be a single operand; Data is parsed and defined under
				// that name with no arguments. Any failure shows one generic error at index -1.
				if ((this.Terms.Length == 1) && (this.Terms[0].Type == TermType.Operand))
				{
					try
					{
						store.AddDefinition(this.Terms[0].Text, Converter.ToTerms(this.Data), new Term[0]);
					}
					catch
					{
						this.ShowError(new Exception("Something goes wrong. Check your input data or contact the developer."), -1, Term.Empty);
					}
				}
			}
			else
			{
				// A single quoted result is a string; its first and last characters are dropped.
				if ((localTerms.Length == 1) && (localTerms[0].Text.StartsWith("\"")))
				{
					this.Data = localTerms[0].Text.Substring(1, localTerms[0].Text.Length - 2);
				}
				else
				{
					// Anything else is handled as a matrix; sys( is renamed to mat( so both go
					// through the same rows, cols and el calls.
					Term[] matrixTerms = Converter.ToTerms(Converter.ToString(localTerms).Replace("sys(", "mat("));

					// Get the dimensions.
					List<Term> dimensionsTerms = new List<Term>(matrixTerms);
					dimensionsTerms.Add(new Term(Functions.Stack, TermType.Function, 1));
					// The stacked matrix becomes the base of every later expression.
					matrixTerms = Decision.SymbolicCalculation(dimensionsTerms.ToArray(), ref store);

					dimensionsTerms.Clear();
					dimensionsTerms.AddRange(matrixTerms);
					dimensionsTerms.Add(new Term(Functions.Rows, TermType.Function, 1));
					dimensionsTerms.Add(new Term(Functions.Eval, TermType.Function, 1));
					// The first term of the result must parse as an int, otherwise a
					// FormatException leaves this method.
					int rows = int.Parse(Decision.Preprocessing(dimensionsTerms.ToArray(), ref store)[0].Text);

					// Only the function before eval is swapped, so eval stays last.
					dimensionsTerms[dimensionsTerms.Count - 2] = new Term(Functions.Cols, TermType.Function, 1);
					int cols = int.Parse(Decision.Preprocessing(dimensionsTerms.ToArray(), ref store)[0].Text);

					// Get the array values.
					dimensionsTerms.Clear();
					dimensionsTerms.AddRange(matrixTerms);
					// Two placeholder indices for el; the loop overwrites them (at Count-3 and
					// Count-2) with the 1-based i and j.
					dimensionsTerms.Add(new Term("1", TermType.Operand, 0));
					dimensionsTerms.Add(new Term("1", TermType.Operand, 0));
					dimensionsTerms.Add(new Term(Functions.El, TermType.Function, 3));

					string[] RowVector = new string[rows];
					for (int i = 1; i <= rows; i++)
					{
						string[] ColVector = new string[cols];
						for (int j = 1; j <= cols; j++)
						{
							dimensionsTerms[dimensionsTerms.Count - 3] = new Term(i.ToString(), TermType.Operand, 0);
							dimensionsTerms[dimensionsTerms.Count - 2] = new Term(j.ToString(), TermType.Operand, 0);

							string element;
							try
							{
								// A numeric value is tried first on a copy, so the template still
								// ends with el; if that throws, the element is taken symbolically.
								List<Term> elementList = new List<Term>(dimensionsTerms);
								elementList.Add(new Term(Functions.Eval, TermType.Function, 1));
								element = Converter.ToStringStandard(Decision.Preprocessing(elementList.ToArray(), ref store));
							}
							catch
							{
								element = Converter.ToStringStandard(Decision.SymbolicCalculation(dimensionsTerms.ToArray(), ref store));
							}
							// Quoted elements lose their quotes. Others lose braces and switch to
							// E notation: "1.5*10^-3" becomes "1.5E-3" and "2*10^5" becomes
							// "2E+5". "*10^-" must be replaced first, or "*10^-3" would become
							// "E+-3".
							if (element.StartsWith(@""""))
							{
								element = element.Substring(1, element.Length - 2);
							}
							else
							{
								element = element.Replace("{", "");
								element = element.Replace("}", "");
								element = element.Replace("*10^-", "E-");
								element = element.Replace("*10^", "E+");
							}

							ColVector[j - 1] = element;

						}
						// Tabs separate cells and "\n" separates rows, with no trailing newline. A
						// 2×2 matrix gives "1\t2\n3\t4", the layout the import path parses back.
						RowVector[i - 1] = string.Join("\t", ColVector);
					}

					this.Data = string.Join("\n", RowVector);
				}
			}

			this.Invalidate();
		}

		/// <summary>
		/// Raises the Paint event.
		/// </summary>
		/// <param name="e">The event data</param>
		public override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
		}

		#region  Mouse Event Handlers

		/// <summary>
		/// Processes the mouse down event.
		/// </summary>
		/// <param name="e">The event data.</param>
		public override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Acts on the hover state left by the last IsOverTheRegion call.
			if (this.canv.SelectedAction == ClipboardCanvas.SelectedActionType.Import)
			{
				this.GetFromClipboard();
			}
			else if (this.canv.SelectedAction == ClipboardCanvas.SelectedActionType.Export)
			{
				this.Send2Clipboard();
			}
		}
		#endregion

		#region  IClipboardController Interface
		/// <summary>
		/// Copies a data in a clipboard.
		/// </summary>
		/// <param name="clipboard">Clipboard.</param>
		/// <returns>Copy result.</returns>
		public override bool Copy(IClipboardManager clipboard)
		{
			// Rewrites the host's clipboard text in place. Quoted text loses every leading and
			// trailing quote, mat(/sys( text becomes a tab and newline table, and other text is
			// left as it is. Success is reported in every case.
			string DataString = (string)clipboard.GetData(DataFormats.UnicodeText);
			if ((DataString.StartsWith(@"""") && (DataString.EndsWith(@"""")))) //Data is a string.
			{
				clipboard.SetData(DataString.Trim('"'), DataFormats.UnicodeText);
			}
			else if ((DataString.Contains("mat(") || DataString.Contains("sys(")))
			{
				// Evaluated against a new Store, not the worksheet's, using the same steps as
				// OnEvaluation.
				Store DataStore = new Store();
				Term[] matrixTerms = Converter.ToTerms(DataString.Replace("sys(", "mat("));

				// Get the dimensions.
				List<Term> dimensionsTerms = new List<Term>(matrixTerms);
				dimensionsTerms.Add(new Term(Functions.Stack, TermType.Function, 1));
				matrixTerms = Decision.SymbolicCalculation(dimensionsTerms.ToArray(), ref DataStore);

				dimensionsTerms.Clear();
				dimensionsTerms.AddRange(matrixTerms);
				dimensionsTerms.Add(new Term(Functions.Rows, TermType.Function, 1));
				dimensionsTerms.Add(new Term(Functions.Eval, TermType.Function, 1));
				int rows = int.Parse(Decision.Preprocessing(dimensionsTerms.ToArray(), ref DataStore)[0].Text);

				dimensionsTerms[dimensionsTerms.Count - 2] = new Term(Functions.Cols, TermType.Function, 1);
				int cols = int.Parse(Decision.Preprocessing(dimensionsTerms.ToArray(), ref DataStore)[0].Text);

				// Get the array values.
				dimensionsTerms.Clear();
				dimensionsTerms.AddRange(matrixTerms);
				dimensionsTerms.Add(new Term("1", TermType.Operand, 0));
				dimensionsTerms.Add(new Term("1", TermType.Operand, 0));
				dimensionsTerms.Add(new Term(Functions.El, TermType.Function, 3));

				string[] RowVector = new string[rows];
				for (int i = 1; i <= rows; i++)
				{
					string[] ColVector = new string[cols];
					for (int j = 1; j <= cols; j++)
					{
						dimensionsTerms[dimensionsTerms.Count - 3] = new Term(i.ToString(), TermType.Operand, 0);
						dimensionsTerms[dimensionsTerms.Count - 2] = new Term(j.ToString(), TermType.Operand, 0);

						string element;
						try
						{
							List<Term> elementList = new List<Term>(dimensionsTerms);
							elementList.Add(new Term(Functions.Eval, TermType.Function, 1));
							element = Converter.ToStringStandard(Decision.Preprocessing(elementList.ToArray(), ref DataStore));
						}
						catch
						{
							element = Converter.ToStringStandard(Decision.SymbolicCalculation(dimensionsTerms.ToArray(), ref DataStore));
						}
						if (element.StartsWith(@""""))
						{
							element = element.Substring(1, element.Length - 2);
						}
						else
						{
							element = element.Replace("{", "");
							element = element.Replace("}", "");
							element = element.Replace("*10^-", "E-");
							element = element.Replace("*10^", "E+");
						}

						ColVector[j - 1] = element;

					}
					RowVector[i - 1] = string.Join("\t", ColVector);
				}

				clipboard.SetData(string.Join("\n", RowVector), DataFormats.UnicodeText);
			}

			this.ChangeStatus(Translator.GetString("ExportSuccessful"));
			return base.Copy(clipboard);
		}


		/// <summary>
		/// Pastes a data from a clipboard.
		/// </summary>
		/// <param name="clipboard">Clipboard.</param>
		/// <returns>Paste result.</returns>
		public override bool Paste(IClipboardManager clipboard)
		{
			try
			{
				string DataString = (string)clipboard.GetData(DataFormats.UnicodeText);
				if (DataString.Contains("\n") || DataString.Contains("\t"))
				{
					// Outer newlines, tabs and CRs are trimmed so a trailing line break does not
					// add a row. Rows are the count of "\n" plus one; collapsing "\r\n" afterwards
					// does not change that count.
					DataString = DataString.Trim('\n', '\t', '\r');

					int rows = 1;
					for (int i = 0; i < DataString.Length; i++)
					{
						if (DataString[i] == '\n') rows++;
					}

					DataString = DataString.Replace("\r\n", "\n");
					DataString = DataString.Replace('\n', GlobalParams.ArgumentsSeparator);
					DataString = DataString.Replace('\t', GlobalParams.ArgumentsSeparator);
					string[] DataValues = DataString.Split(new char[] { GlobalParams.ArgumentsSeparator });

					for (int i = 0; i < DataValues.Length; i++)
					{
						// A cell is quoted as a string unless it starts with a digit or matches
						// -?\.?\d, such as "-3", ".5" or "-.5". Numeric cells get E rewritten as
						// *10^, so "1.5E-3" becomes "1.5*10^-3". An empty cell, e.g. from two
						// adjacent tabs, throws on [0] and is reported as ImportFailed.
						if (!char.IsDigit(DataValues[i][0]) && !Regex.IsMatch(DataValues[i], @"^-?\.?\d"))
							DataValues[i] = @"""" + DataValues[i] + @"""";
						else
							DataValues[i] = DataValues[i].Replace("E", "*10^");
					}

					// Integer division: 7 cells over 3 rows gives 2 columns.
					int cols = DataValues.Length / rows;

					// Gives Mat, then "(", the cells, the row count, the column count and ")":
					// with ',' as separator, a 2×2 table gives Mat followed by "(1,2,3,4,2,2)".
					clipboard.SetData(string.Format("{0}{1}{4}{2}{5}{2}{6}{3}", Functions.Mat, "(", GlobalParams.ArgumentsSeparator, ")",
					string.Join(GlobalParams.ArgumentsSeparator.ToString(), DataValues), rows, cols), DataFormats.UnicodeText);
				}
				else
				{
					// Text already starting with a quote leaves Data unchanged. Text holding any
					// character other than digits and . , ; E + - is quoted unless it starts with
					// mat( or sys(; otherwise E becomes *10^.
					if (!DataString.StartsWith(@""""))
					{
						Match m = Regex.Match(DataString, @"[^\d\.\,\;E\+\-]+");
						if ((m.Success) && (!DataString.StartsWith("mat(") && (!DataString.StartsWith("sys("))))
							this.Data = @"""" + DataString + @"""";
						else
							this.Data = DataString.Replace("E", "*10^");
					}
				}

				// Evaluation is requested even when Data was left unchanged.
				this.RequestEvaluation(true);
				this.ChangeStatus(Translator.GetString("ImportSuccessful"));
			}
			catch (Exception ex)
			{
				this.ChangeStatus(string.Format(Translator.GetString("ImportFailed"), ex.Message));
			}
			return base.Paste(clipboard);
		}
		#endregion

		#region  IRegion Interface

		/// <summary>
		/// Loads a region from the specified XML reader.
		/// </summary>
		/// <param name="reader">A xml reader.</param>
		public override void FromXml(XmlTextReader reader, FileParsingContext parsingContext)
		{
			base.FromXml(reader, parsingContext);
		}

		/// <summary>
		/// Writes a region to the specified XML writer,
		/// </summary>
		/// <param name="writer">A XML writer.</param>
		public override void ToXml(XmlTextWriter writer, FileParsingContext parsingContext)
		{
			base.ToXml(writer, parsingContext);
		}
		#endregion

		#region  IRegionForViewer Interface

		/// <summary>
		/// This method is called by the viewer when it is about to create
		/// and add the control for this region to its list of controls.
		/// </summary>
		/// <param name="control">
		/// The control for which the content will be created.
		/// </param>
		/// <param name="showOrdinal">
		/// Whether to show the area ordinal for the control.
		/// </param>
		/// <returns>
		/// Returns true if the control has content so the viewer must display it, false
		/// if the control has no content so the viewer must not display it.
		/// </returns>
		public bool CreateControlContent(Control control, ref bool showOrdinal)
		{
			control.Size = new Size(0, 0);
			control.Height -= 5;
			return true;
		}

		/// <summary>
		/// This method is called by the viewer in one of the following occasions:
		/// 
		/// 1) When the viewer has just finished adding all the controls to the viewer.
		/// 2) When the viewer is being resized, and the method FixedLayout returns true.
		/// 3) When the viewer is being zoomed.
		/// 
		/// This method MUST resize and reposition the control in the viewer if it needs it.
		/// </summary>
		public void UpdateLayout()
		{
		}
		#endregion

		#region  Protected Methods
		public void Send2Clipboard()
		{
			try
			{
				// Clipboard.SetText throws on null or empty text, so exporting before Data is set
				// reports ExportFailed.
				Clipboard.SetText(Data);
				this.ChangeStatus(Translator.GetString("ExportSuccessful"));
			}
			catch (Exception ex)
			{
				this.ChangeStatus(string.Format(Translator.GetString("ExportFailed"), ex.Message));
			}
		}

		/// <summary>
		/// Same parsing as Paste, but the result goes into Data instead of the clipboard, and lone
		/// "\r" line breaks are also turned into "\n" before rows are counted.
		/// </summary>
		public void GetFromClipboard()
		{
			try
			{
				string DataString = Clipboard.GetText();
				if (DataString.Contains("\n") || DataString.Contains("\t"))
				{
					DataString = DataString.Trim('\n', '\t', '\r');

					int rows = 1;
					DataString = DataString.Replace("\r\n", "\n").Replace('\r', '\n');
					for (int i = 0; i < DataString.Length; i++)
					{
						if (DataString[i] == '\n') rows++;
					}

					DataString = DataString.Replace('\n', GlobalParams.ArgumentsSeparator);
					DataString = DataString.Replace('\t', GlobalParams.ArgumentsSeparator);
					string[] DataValues = DataString.Split(new char[] { GlobalParams.ArgumentsSeparator });

					for (int i = 0; i < DataValues.Length; i++)
					{
						if (!char.IsDigit(DataValues[i][0]) && !Regex.IsMatch(DataValues[i], @"^-?\.?\d"))
							DataValues[i] = @"""" + DataValues[i] + @"""";
						else
							DataValues[i] = DataValues[i].Replace("E", "*10^");
					}

					int cols = DataValues.Length / rows;

					this.Data = string.Format("{0}{1}{4}{2}{5}{2}{6}{3}", Functions.Mat, "(", GlobalParams.ArgumentsSeparator, ")",
						string.Join(GlobalParams.ArgumentsSeparator.ToString(), DataValues), rows, cols);
				}
				else
				{
					if (!DataString.StartsWith(@""""))
					{
						Match m = Regex.Match(DataString, @"[^\d\.\,\;E\+\-]+");
						if ((m.Success) && (!DataString.StartsWith("mat(") && (!DataString.StartsWith("sys("))))
							this.Data = @"""" + DataString + @"""";
						else
							this.Data = DataString.Replace("E", "*10^");
					}
				}

				this.RequestEvaluation(true);
				this.ChangeStatus(Translator.GetString("ImportSuccessful"));
			}
			catch (Exception ex)
			{
				this.ChangeStatus(string.Format(Translator.GetString("ImportFailed"), ex.Message));
			}
		}

		#endregion
	}
}
