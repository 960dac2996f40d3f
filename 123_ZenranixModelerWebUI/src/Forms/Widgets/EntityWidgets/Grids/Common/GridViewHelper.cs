/*
 * Defines the item types that can be placed in a grid control bar. Each one pairs a caption with
 * two factories: one builds the button model from a control bar, and the other builds its view
 * from a control bar view and that model. ActionButton, MicroflowIcon and the Select list are
 * built once when the class initializes. The other buttons are built fresh each time their
 * property is read.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToCSV;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids.ControlBars.ExportToExcel;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeselectAllButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectAllButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeleteButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common
{
    internal static class GridViewHelper
    {
        /// <summary>
        /// Loaded from the resources once at type initialization, so every caller shares the same
        /// Image object rather than getting a copy.
        /// </summary>
        internal static readonly Image MicroflowIcon = Resources.microflow;

        /// <summary>
        /// Created once and stored, so every read returns the same ItemType instance. The
        /// properties below differ: reading ExportToExcelButton twice yields two distinct objects.
        /// </summary>
        public static readonly ItemType ActionButton = ItemType.Create<GridActionButton, GridActionButtonView, GridControlBar, GridControlBarView>(
            "Action",
            null,
            c => new GridActionButton(c, true),
            (c, b) => new GridActionButtonView(c, b)
        );

        //control bar
        public static ItemType ExportToExcelButton
        {
            // Calls ItemType.Create on each get, so any state set on the returned object is not
            // seen by later readers of this property.
            get
            {
                return ItemType.Create<DataGridExportToExcelButton, DataGridExportToExcelButtonView, GridControlBar, GridControlBarView>("Export to Excel", null, c => new DataGridExportToExcelButton(c, true), (c, b) => new DataGridExportToExcelButtonView(c, b));
            }
        }

        public static ItemType ExportToCSVButton
        {
            get
            {
                // Same pattern as the Excel entry, with a different caption and the CSV button and
                // view types. Both model factories pass true as the second constructor argument.
                return ItemType.Create<DataGridExportToCSVButton, DataGridExportToCSVButtonView, GridControlBar, GridControlBarView>("Export to CSV", null, c => new DataGridExportToCSVButton(c, true), (c, b) => new DataGridExportToCSVButtonView(c, b));
            }
        }

        public static ItemType DeleteButton
        {
            get
            {
                return ItemType.Create<GridDeleteButton, GridDeleteButtonView, GridControlBar, GridControlBarView>("Delete", null, c => new GridDeleteButton(c, true), (c, b) => new GridDeleteButtonView(c, b));
            }
        }

        public static ItemType EditButton
        {
            get
            {
                return ItemType.Create<GridEditButton, GridEditButtonView, GridControlBar, GridControlBarView>("Edit", null, c => new GridEditButton(c, true), (c, b) => new GridEditButtonView(c, b));
            }
        }

        public static ItemType NewButton
        {
            get
            {
                return ItemType.Create<GridNewButton, GridNewButtonView, GridControlBar, GridControlBarView>("New", null, c => new GridNewButton(c, true), (c, b) => new GridNewButtonView(c, b));
            }
        }

        public static ItemType DeselectAll
        {
            get
            {
                return ItemType.Create<GridDeselectAllButton, GridDeselectAllButtonView, GridControlBar, GridControlBarView>("Deselect all", null, c => new GridDeselectAllButton(c, true), (c, b) => new GridDeselectAllButtonView(c, b));
            }
        }

        public static ItemType SelectAll
        {
            get
            {
                return ItemType.Create<GridSelectAllButton, GridSelectAllButtonView, GridControlBar, GridControlBarView>("Select all", null, c => new GridSelectAllButton(c, true), (c, b) => new GridSelectAllButtonView(c, b));
            }
        }

        /// <summary>
        /// Holds exactly one entry, the Select button type, created once at type initialization
        /// like ActionButton.
        /// </summary>
        public static readonly IList<ItemType> NotReferenceSetbuttonTypes = ListUtil.New
            (
                ItemType.Create<SelectButton, SelectButtonView, GridControlBar, GridControlBarView>("Select", null, c => new SelectButton(c, true), (c, b) => new SelectButtonView(c, b))
        );
    }
}
