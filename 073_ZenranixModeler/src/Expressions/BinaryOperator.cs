/*
 * Operators that join two expressions; None is first, so it is the default value.
 */
namespace Zenranix.Modeler.Expressions
{
	public enum BinaryOperator
	{
		None,
		And,
		Or,
		Equals,
		NotEquals,
		GreaterThan,
		LessThan,
		GreaterThanOrEqual,
		LessThanOrEqual,
		Minus,
		Plus,
		Multiply,
		Divide,
		Div,
		Mod
	}
}
