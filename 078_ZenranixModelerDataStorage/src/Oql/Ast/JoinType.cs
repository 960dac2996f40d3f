/*
 * Kinds of join that combine two query sources.
 */
namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public enum JoinType
	{
		Inner,
		Left,
		Right,
		Outer,
		Cross
	}
}
