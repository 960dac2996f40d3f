using Antlr4.Runtime.Misc;

namespace Zenranix.Modeler.Parsers
{
	/// <summary>
	/// Turns token types into the words shown in a parse error ("You could use here: ...").
	/// </summary>
	public interface ITokenDescriber
	{
		string Describe(int tokenType);

		string Describe(IntervalSet tokens);
	}
}
