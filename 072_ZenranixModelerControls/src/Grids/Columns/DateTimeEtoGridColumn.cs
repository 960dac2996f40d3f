/*
 * Shows a nullable date and time as read-only formatted text in a highlighting text-box cell. A
 * missing value is shown as a localized fallback text. The cell binds to GetValue, so the text is
 * recomputed from the row object and is not stored.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids.Cells;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using static Eto.Forms.Binding;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public class DateTimeEtoGridColumn<TObj> : EtoGridColumn<TObj, DateTime?>
        where TObj : class
    {
        /// <summary>
        /// Custom format with an abbreviated month name, so the text follows the current culture.
        /// </summary>
        private const string FORMAT = "MMM d, yyyy - HH:mm";
        private readonly LocalizableString textWhenInvalid;

        internal DateTimeEtoGridColumn(EtoGridConfig<TObj> container, LocalizableString caption, int width, Func<TObj, DateTime?> getter, LocalizableString textWhenInvalid) : base(container, caption, width, getter)
        {
            this.textWhenInvalid = textWhenInvalid;
        }

        protected override SortableEtoGridColumn CreateColumn()
        {
            var binding = Property<TObj, string>(a => GetValue(a));
            var dataCell =
                new HighlightingTextBoxCell
                {
                    Binding = binding,
                    Style = GridStyling.GetTextBoxDataGridCellStyle(false)
                };

            return new SortableEtoGridColumn
            {
                DataCell = dataCell
            };
        }

        /// <summary>
        /// A null value, including the default the base getter returns after logging an exception,
        /// shows the localized invalid text through its string conversion.
        /// </summary>
        private string GetValue(TObj a) => getter(a)?.ToString(FORMAT) ?? (string)textWhenInvalid;
    }
}
