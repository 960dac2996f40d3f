/*
 * Sort directions with fixed numeric values: ascending 0, descending 1.
 */
namespace Zenranix.Modeler.WebUI.Forms.Common {
    public enum SortDirection {
        Ascending = 0,
        Descending = 1,
    }
}
