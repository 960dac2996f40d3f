/*
 * Gathers the item types for grid control bar buttons offered per data source. Search, Add and
 * Remove are built here. The rest refer to the instances already held by GridViewHelper, so a
 * reference comparison with those matches. Each type pairs a factory for the button in a control
 * bar with a factory for its view.
 */
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SearchButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources
{
    /// <summary>
    /// The kinds of grid control bar buttons that AvailableButtonTypes offers per data source,
    /// each built once, so comparing them by reference holds.
    /// </summary>
    internal static class ControlBarButtons
    {
        /// <summary>
        /// The first factory makes the button in control bar c with its flag set to true. The
        /// second builds the view from the control bar view and the button.
        /// </summary>
        public static readonly ItemType SearchBarToggleButton = ItemType.Create<GridSearchButton, GridSearchButtonView, GridControlBar, GridControlBarView>(
            "Search", null, c => new GridSearchButton(c, true), (c, b) => new GridSearchButtonView(c, b));

        public static readonly ItemType Add = ItemType.Create<DataGridAddButton, DataGridAddButtonView, GridControlBar, GridControlBarView>(
            "Add", null, c => new DataGridAddButton(c, true), (c, b) => new DataGridAddButtonView(c, b));

        public static readonly ItemType Remove = ItemType.Create<DataGridRemoveButton, DataGridRemoveButtonView, GridControlBar, GridControlBarView>(
            "Remove", null, c => new DataGridRemoveButton(c, true), (c, b) => new DataGridRemoveButtonView(c, b));

        /// <summary>
        /// The same instance as GridViewHelper's, not a copy built here.
        /// </summary>
        public static readonly ItemType NewButton = GridViewHelper.NewButton;

        public static readonly ItemType ActionButton = GridViewHelper.ActionButton;

        public static readonly ItemType SelectAll = GridViewHelper.SelectAll;

        public static readonly ItemType DeselectAll = GridViewHelper.DeselectAll;

        public static readonly ItemType ExportToCSVButton = GridViewHelper.ExportToCSVButton;

        public static readonly ItemType ExportToExcelButton = GridViewHelper.ExportToExcelButton;

        /// <summary>
        /// Takes whatever NotReferenceSetbuttonTypes holds first.
        /// </summary>
        public static readonly ItemType Select = GridViewHelper.NotReferenceSetbuttonTypes[0];
    }
}
