/*
 * A text box cell whose platform handler reaches filter text through a shared callback. A cell
 * built with a filter text function counts as searchable and supplies that text; one built without
 * it does not.
 */
using System;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids.Cells
{
    [Handler(typeof(IHighlightingTextBoxCellHandler))]
    internal partial class HighlightingTextBoxCell : TextBoxCell, ICustomCell
    {
        /// <summary>
        /// Null when the parameterless constructor is used, so IsSearchable has to be checked
        /// before GetFilterText invokes it.
        /// </summary>
        private readonly Func<string> getFilterText;

        protected override object GetCallback()
        {
            return callback;
        }

        public HighlightingTextBoxCell()
        {
        }

        public HighlightingTextBoxCell(Func<string> getFilterText)
        {
            this.getFilterText = getFilterText;
        }

        public string GetDisplayValue(object item)
        {
            // A null bound value is shown as an empty string.
            return Binding.GetValue(item) ?? string.Empty;
        }

        /// <summary>
        /// One callback object is shared by every cell, and it takes the cell as an argument to
        /// reach that cell's delegate.
        /// </summary>
        private static readonly object callback = new HighlightingTextBoxCellCallback();

        private class HighlightingTextBoxCellCallback : IHighlightingTextBoxCellCallback
        {
            public bool IsSearchable(HighlightingTextBoxCell cell)
            {
                return cell.getFilterText != null;
            }

            public string GetFilterText(HighlightingTextBoxCell cell)
            {
                return cell.getFilterText();
            }
        }

        public interface IHighlightingTextBoxCellCallback : Widget.ICallback
        {
            bool IsSearchable(HighlightingTextBoxCell cell);
            string GetFilterText(HighlightingTextBoxCell cell);
        }
    }
}
