/*
 * Grid column that shows long values as right-aligned, non-wrapping text and accepts edits only
 * when they parse as a whole number.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids
{
    using System;
    using System.Linq.Expressions;
    using Eto.Forms;

    public class NumberEtoGridColumn<TObj> : EtoGridColumn<TObj, long>
    {
        internal NumberEtoGridColumn(EtoGridConfig<TObj> container, string caption, int width, Func<TObj, long> getter) : base(container, caption, width, getter)
        {
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            var getNumberDisplay = Binding
                    .Property<TObj, string>(
                        a => getter((TObj)a).ToString());

            return new SortableEtoGridColumn()
            {
                DataCell = new TextBoxCell { Binding = getNumberDisplay, Style = "TextBoxNoWrapTextAlignRightDataGridCellStyle" },
            };
        }

        protected override Result DoValidateValue(string value)
        {
            // Int64.TryParse accepts "12" but rejects "1.5" and "9223372036854775808" (overflow),
            // both yielding the message.
            return Result.Conditional(Int64.TryParse(value, out _), "Please enter a whole number.");
        }
    }
}
