// Stand-in for SMath Studio's library SMath.Math (not served by any registry): terms, the store of
// definitions, the linear text converter and a small evaluator of matrices, as ../shared/STANDIN.md describes.
namespace SMath.Math
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using SMath.Manager;

	/// <summary>
	/// Kind of a term.
	/// </summary>
	public enum TermType
	{
		Operand,
		Function
	}

	/// <summary>
	/// Errors of evaluation.
	/// </summary>
	public enum Errors
	{
		SyntaxError
	}

	/// <summary>
	/// One term of an expression in postfix order.
	/// </summary>
	public class Term
	{
		/// <summary>
		/// The term that stands for nothing.
		/// </summary>
		public static readonly Term Empty = new Term(string.Empty, TermType.Operand, 0);

		/// <summary>
		/// Initializes a new instance of the <see cref="Term"/> class.
		/// </summary>
		/// <param name="text">Name or value.</param>
		/// <param name="type">Operand or function.</param>
		/// <param name="childCount">Number of arguments of a function, 0 for an operand.</param>
		public Term(string text, TermType type, int childCount)
		{
			this.Text = text;
			this.Type = type;
			this.ChildCount = childCount;
		}

		/// <summary>
		/// Gets the name or value.
		/// </summary>
		public string Text { get; private set; }

		/// <summary>
		/// Gets the kind of the term.
		/// </summary>
		public TermType Type { get; private set; }

		/// <summary>
		/// Gets the number of arguments.
		/// </summary>
		public int ChildCount { get; private set; }
	}

	/// <summary>
	/// Names of built-in functions.
	/// </summary>
	public static class Functions
	{
		public const string Mat = "mat";
		public const string Stack = "stack";
		public const string Rows = "rows";
		public const string Cols = "cols";
		public const string El = "el";
		public const string Eval = "eval";
	}

	/// <summary>
	/// An error found while evaluating.
	/// </summary>
	public class EvaluationException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EvaluationException"/> class.
		/// </summary>
		/// <param name="error">The error.</param>
		public EvaluationException(Errors error)
			: base(error.ToString())
		{
		}
	}

	/// <summary>
	/// Definitions of a worksheet.
	/// </summary>
	public class Store
	{
		internal readonly Dictionary<string, Term[]> Definitions = new Dictionary<string, Term[]>();

		/// <summary>
		/// Records, or replaces, the definition <paramref name="name"/> := <paramref name="value"/>.
		/// </summary>
		/// <param name="name">Name of the variable.</param>
		/// <param name="value">Its value.</param>
		/// <param name="arguments">Its arguments.</param>
		public void AddDefinition(string name, Term[] value, Term[] arguments)
		{
			this.Definitions[name] = value;
		}
	}

	/// <summary>
	/// Converts between linear text and terms.
	/// </summary>
	public static class Converter
	{
		#region Public Methods

		/// <summary>
		/// Converts linear text to terms.
		/// </summary>
		/// <param name="text">Linear text, such as <c>mat(1,2,1,2)</c>.</param>
		/// <returns>The terms in postfix order.</returns>
		public static Term[] ToTerms(string text)
		{
			List<Term> terms = new List<Term>();
			int position = 0;
			Converter.Parse(text.Trim(), ref position, terms);
			return terms.ToArray();
		}

		/// <summary>
		/// Converts terms to linear text.
		/// </summary>
		/// <param name="terms">The terms in postfix order.</param>
		/// <returns>Linear text.</returns>
		public static string ToString(Term[] terms)
		{
			return string.Concat(Converter.Reduce<string>(terms, (term, arguments) => term.Type == TermType.Operand ? term.Text
				: term.Text + "(" + string.Join(GlobalParams.ArgumentsSeparator.ToString(), arguments) + ")"));
		}

		/// <summary>
		/// Converts terms to linear text in the standard notation.
		/// </summary>
		/// <param name="terms">The terms in postfix order.</param>
		/// <returns>Linear text.</returns>
		public static string ToStringStandard(Term[] terms)
		{
			return Converter.ToString(terms);
		}
		#endregion

		#region Internal Methods

		/// <summary>
		/// Joins each function term with the values of its arguments, in postfix order.
		/// </summary>
		internal static List<T> Reduce<T>(IEnumerable<Term> terms, Func<Term, T[], T> apply)
		{
			List<T> values = new List<T>();
			foreach (Term term in terms)
			{
				T[] arguments = values.GetRange(values.Count - term.ChildCount, term.ChildCount).ToArray();
				values.RemoveRange(values.Count - term.ChildCount, term.ChildCount);
				values.Add(apply(term, arguments));
			}
			return values;
		}

		private static void Parse(string text, ref int position, List<Term> terms)
		{
			int start = position;
			if (position < text.Length && text[position] == '"')
				position = text.IndexOf('"', position + 1) + 1;
			else
				while (position < text.Length && text[position] != GlobalParams.ArgumentsSeparator && text[position] != '(' && text[position] != ')')
					position++;

			string name = text.Substring(start, position - start);
			if (position < text.Length && text[position] == '(')
			{
				int count = 0;
				do
				{
					position++;
					Converter.Parse(text, ref position, terms);
					count++;
				}
				while (text[position] == GlobalParams.ArgumentsSeparator);
				position++;
				terms.Add(new Term(name, TermType.Function, count));
			}
			else
			{
				terms.Add(new Term(name, TermType.Operand, 0));
			}
		}
		#endregion
	}

	/// <summary>
	/// Evaluates terms.
	/// </summary>
	public static class Decision
	{
		#region Public Methods

		/// <summary>
		/// Evaluates the terms with the definitions of the store; a name defined as itself stays a name.
		/// </summary>
		/// <param name="terms">The terms in postfix order.</param>
		/// <param name="store">Definitions.</param>
		/// <returns>The value as terms.</returns>
		public static Term[] Preprocessing(Term[] terms, ref Store store)
		{
			Store definitions = store;
			return Converter.Reduce<Term[]>(terms, (term, arguments) => Decision.Apply(term, arguments, definitions)).SelectMany(value => value).ToArray();
		}

		/// <summary>
		/// Evaluates the terms with the definitions of the store.
		/// </summary>
		/// <param name="terms">The terms in postfix order.</param>
		/// <param name="store">Definitions.</param>
		/// <returns>The value as terms.</returns>
		public static Term[] SymbolicCalculation(Term[] terms, ref Store store)
		{
			return Decision.Preprocessing(terms, ref store);
		}
		#endregion

		#region Private Methods

		private static Term[] Apply(Term term, Term[][] arguments, Store store)
		{
			Term[] value;
			if (term.Type == TermType.Operand)
				return store.Definitions.TryGetValue(term.Text, out value) && Converter.ToString(value) != term.Text ? Decision.Preprocessing(value, ref store) : new Term[] { term };

			switch (term.Text)
			{
				case Functions.Mat:
					if (term.ChildCount - 2 != int.Parse(arguments[term.ChildCount - 2][0].Text) * int.Parse(arguments[term.ChildCount - 1][0].Text))
						throw new ArgumentException("mat: the number of elements is not rows * cols.");
					break;
				case Functions.Stack:
					return arguments[0].Last().Text == Functions.Mat ? arguments[0]
						: arguments[0].Concat(new Term[] { new Term("1", TermType.Operand, 0), new Term("1", TermType.Operand, 0), new Term(Functions.Mat, TermType.Function, 3) }).ToArray();
				case Functions.Rows:
				case Functions.Cols:
				case Functions.El:
					List<Term[]> elements = Decision.Elements(arguments[0]);
					int rows = int.Parse(elements[elements.Count - 2][0].Text), cols = int.Parse(elements[elements.Count - 1][0].Text);
					if (term.Text != Functions.El)
						return new Term[] { new Term((term.Text == Functions.Rows ? rows : cols).ToString(), TermType.Operand, 0) };
					int row = int.Parse(arguments[1][0].Text), col = int.Parse(arguments[2][0].Text);
					if (row < 1 || row > rows || col < 1 || col > cols)
						throw new IndexOutOfRangeException("el: index out of range.");
					return elements[(row - 1) * cols + col - 1];
				case Functions.Eval:
					return arguments[0];
			}
			return Decision.Join(term, arguments);
		}

		/// <summary>
		/// The function term over its arguments, in postfix order.
		/// </summary>
		private static Term[] Join(Term term, Term[][] arguments)
		{
			return arguments.SelectMany(argument => argument).Concat(new Term[] { term }).ToArray();
		}

		/// <summary>
		/// Splits a matrix into the terms of its elements, then of its rows and cols.
		/// </summary>
		private static List<Term[]> Elements(Term[] matrix)
		{
			if (matrix.Last().Text != Functions.Mat)
				throw new ArgumentException("Not a matrix.");
			return Converter.Reduce<Term[]>(matrix.Take(matrix.Length - 1), Decision.Join);
		}
		#endregion
	}
}
