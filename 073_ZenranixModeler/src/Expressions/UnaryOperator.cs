/*
 * Operators on a single expression; None, being first, is the default value.
 */
namespace Zenranix.Modeler.Expressions
{
	public enum UnaryOperator
	{
		None,
		UnaryMinus
	}
}
