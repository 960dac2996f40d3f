/*
 * Gives the two sort directions a query's ordering clause can use.
 */
namespace Zenranix.Modeler.Oql.Ast;

public enum OrderByType
{
	Ascending,
	Descending
}
