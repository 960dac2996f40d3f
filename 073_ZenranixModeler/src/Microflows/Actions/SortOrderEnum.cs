/*
 * Sort direction; Ascending is zero and therefore the default value.
 */
namespace Zenranix.Modeler.Microflows.Actions
{
	public enum SortOrderEnum
	{
		Ascending,
		Descending,
	}
}
