/*
 * Adds to IWidget a read-only default search bar type, taken from the column grids namespace.
 */
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
    public interface IGridBaseSourceContainer:IWidget
    {
        SearchBarTypeEnum DefaultSearchBarType { get; }
    }
}
