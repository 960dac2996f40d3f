using System.Text.RegularExpressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// Checks shared by the code actions (Java actions, JavaScript actions) and the data sets, whose
	/// documentation is written into a comment of the generated Java code.
	/// </summary>
	public static class CodeActionUtil
	{
		// A backslash (not itself escaped) followed by one or more 'u's starts a Unicode escape.
		private static readonly Regex InvalidUnicodeEscape = new Regex(@"(?<!\\)(?:\\\\)*\\u+(?![0-9a-fA-F]{4})");

		/// <summary>
		/// Java reads Unicode escapes everywhere in a source file, inside comments too, so a "\u" that is
		/// not followed by four hexadecimal digits keeps the generated file from compiling. ("*/" needs no
		/// check: the code generation writes it escaped.)
		/// </summary>
		public static Option<ProblemDescription> CheckJavaComment(this string comment)
		{
			if (string.IsNullOrEmpty(comment) || !InvalidUnicodeEscape.IsMatch(comment))
				return Option.None;
			return new ProblemDescription(string.Empty, "The documentation contains '\\u' without four hexadecimal digits after it. Java reads it as a Unicode escape, also inside comments, so the generated code would not compile.");
		}
	}
}
