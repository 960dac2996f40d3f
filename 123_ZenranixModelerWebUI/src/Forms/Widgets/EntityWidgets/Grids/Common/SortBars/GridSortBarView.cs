using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars
{
    /// <summary>
    /// Opens the sort order editor of a data source's sort bar.
    /// </summary>
    public static class GridSortBarView
    {
        /// <summary>
        /// The changes made in the dialog are one undoable step.
        /// </summary>
        public static void EditSortOrder(GridSortBar sortBar)
        {
            new GridSortBarForm(sortBar).ShowDialogInTransaction(sortBar.Container, "Edit sort order");
        }
    }
}
