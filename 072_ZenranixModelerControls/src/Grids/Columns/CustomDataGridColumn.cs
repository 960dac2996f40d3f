/*
 * Puts a caller-supplied cell into a grid column. The base class handles the caption, width,
 * sizing and sorting settings, and CreateColumn only places the stored cell as the data cell.
 */
using System;
using System.Linq.Expressions;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids.Cells;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public class CustomDataGridColumn<TObj, T> : EtoGridColumn<TObj, T>
        where TObj : class
    {
        private readonly CustomCell customCell;

        internal CustomDataGridColumn(EtoGridConfig<TObj> container, LocalizableString caption, int width, Func<TObj, T> getter, CustomCell customCell)
            : base(container, caption, width, getter)
        {
            this.customCell = customCell;
        }

        /// <summary>
        /// Every call puts the same stored cell instance into the new column.
        /// </summary>
        protected override SortableEtoGridColumn CreateColumn() =>
            new SortableEtoGridColumn
            {
                DataCell = customCell
            };
    }
}
