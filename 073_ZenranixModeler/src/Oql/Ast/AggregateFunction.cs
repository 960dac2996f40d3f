/*
 * Names the five aggregate functions a query syntax tree can use.
 */
namespace Zenranix.Modeler.Oql.Ast;

public enum AggregateFunction
{
	Sum,
	Count,
	Average,
	Minimum,
	Maximum
}
