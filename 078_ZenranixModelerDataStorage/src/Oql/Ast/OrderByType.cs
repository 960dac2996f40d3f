/*
 * Sort direction for an order-by term.
 */
namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public enum OrderByType
	{
		Ascending,
		Descending
	}
}
