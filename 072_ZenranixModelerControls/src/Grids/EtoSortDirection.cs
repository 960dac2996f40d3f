/*
 * Grid sort state: unsorted, ascending or descending; None is the default value.
 */
#pragma warning disable CA1715
#pragma warning disable IDE1006

namespace Zenranix.Modeler.Controls.Grids;

public enum EtoSortDirection
{
    None,
    Ascending,
    Descending
}
