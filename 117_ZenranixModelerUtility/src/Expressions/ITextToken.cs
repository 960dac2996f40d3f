using System.Runtime.CompilerServices;

namespace Zenranix.Modeler.Utility.Expressions {

	/// <summary>
	/// Represents an ANTLR CommonToken. Used for representing tokens in ExpressionEditor source and reconciling
	/// tree output words to full source text.
	/// </summary>
	public interface ITextToken {
		/// <summary>
		/// Settable, so a token's text can be rewritten when reconciling with the source; Type,
		/// Line and Column stay fixed.
		/// </summary>
		string Text { get; set; }
		/// <summary>
		/// A token type number from the grammar; its meaning is not given here.
		/// </summary>
		int Type { get; }
		/// <summary>
		/// Line and Column locate the token in the expression source text.
		/// </summary>
		int Line { get; }
		int Column { get; }
	}
 
}
