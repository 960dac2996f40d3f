/*
 * Shows a DateTime per row as formatted text in a non-wrapping text cell. The binding only reads
 * from the getter, so the text is never parsed back into a date.
 */
using System;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids
{
    public class DateTimeEtoGridColumn<TObj> : EtoGridColumn<TObj, DateTime>
    {
        /// <summary>
        /// MMM is the abbreviated month name and HH is the 24-hour clock. ToString formats with the
        /// current culture.
        /// </summary>
        private const string FORMAT = "MMM d, yyyy - HH:mm";

        internal DateTimeEtoGridColumn(EtoGridConfig<TObj> container, string caption, int width, Func<TObj, DateTime> getter)
            : base(container, caption, width, getter)
        {
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            IndirectBinding<string> textBinding = Binding.Property((TObj a) => getter(a).ToString(FORMAT));
            return new SortableEtoGridColumn
            {
                DataCell = new TextBoxCell
                {
                    Binding = textBinding,
                    Style = "TextBoxNoWrapDataGridCellStyle"
                }
            };
        }
    }
}
