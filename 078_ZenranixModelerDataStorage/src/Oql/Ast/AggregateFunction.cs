/*
 * Aggregate functions that a query expression can apply.
 */
namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public enum AggregateFunction
	{
		Sum,
		Count,
		Average,
		Minimum,
		Maximum
	}
}
