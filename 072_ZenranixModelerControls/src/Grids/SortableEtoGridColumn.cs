using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids
{
    /// <summary>
    /// Extends the GridColumn with a sort direction
    /// </summary>
    public class SortableEtoGridColumn : GridColumn
    {
        /// <summary>
        /// Sort direction the grid applies when this column is the sort column.
        /// </summary>
        public EtoSortDirection SortDirection { get; set; }
    }
}
