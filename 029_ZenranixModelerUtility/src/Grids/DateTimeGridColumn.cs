/*
 * Grid column for DateTime values, shown as abbreviated month, day and year followed by 24-hour
 * hours and minutes. CreateColumn supplies a text box column typed as DateTime.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
    public class DateTimeGridColumn<TObj> : GridColumn<TObj, DateTime>
    {
        internal DateTimeGridColumn(GridConfig<TObj> container, string caption, int width, Func<TObj, DateTime> getter) : base(container, caption, width, getter)
        {
        }

        protected override DataGridViewColumn CreateColumn()
        {
            return new DataGridViewTextBoxColumn
            {
                ValueType = typeof(DateTime),
                DefaultCellStyle = { Format = "MMM d, yyyy - HH:mm" }
            };
        }
    }
}
