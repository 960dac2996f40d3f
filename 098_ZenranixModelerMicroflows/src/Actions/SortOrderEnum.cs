/*
 * Sort direction; Ascending is 0 and so is the default value.
 */
namespace Zenranix.Modeler.Microflows.Actions {
    public enum SortOrderEnum {
        Ascending,
        Descending
    }
}
