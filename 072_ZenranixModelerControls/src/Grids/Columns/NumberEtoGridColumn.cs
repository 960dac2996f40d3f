/*
 * A grid column for long values, shown as right-aligned text in a highlighting text box cell;
 * input is accepted only when it parses as a whole number.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids.Cells;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public class NumberEtoGridColumn<TObj> : EtoGridColumn<TObj, long>
        where TObj : class
    {
        internal NumberEtoGridColumn(EtoGridConfig<TObj> container, LocalizableString caption, int width,
            Func<TObj, long> getter) : base(container, caption, width, getter)
        {
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            // The value is converted with ToString, which follows the current culture's number
            // format.
            var binding = Binding.Property((TObj x) => getter(x).ToString());
            var cell = new HighlightingTextBoxCell { Binding = binding, Style = GridStyling.GetTextBoxDataGridCellStyle(false, TextAlignment.Right) };
            return new SortableEtoGridColumn { DataCell = cell };
        }

        protected override Result DoValidateValue(string value)
        {
            // long.TryParse rejects decimals and values outside the long range, e.g. "12.5" and
            // "9223372036854775808" both fail.
            return Result.Conditional(long.TryParse(value, out long _), "Please enter a whole number.");
        }
    }
}
