/*
 * Lists the five join kinds, including cross, that a query tree can express.
 */
namespace Zenranix.Modeler.Oql.Ast;

public enum JoinType
{
	Inner,
	Left,
	Right,
	Outer,
	Cross
}
