/*
 * Combo box grid column whose choices come from a KeyValueList: keys are shown and values are
 * stored. The getter is wrapped so that any value outside the allowed list is replaced before it
 * reaches the grid.
 */
using System;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Grids
{
    public class DropDownGridColumn<TObj, TCol> : GridColumn<TObj, TCol>
    {
        private readonly KeyValueList<TCol> allowedValues;

        internal DropDownGridColumn(GridConfig<TObj> container, string caption, int width, KeyValueList<TCol> allowedValues, Func<TObj, TCol> getter) : base(container, caption, width, obj => SafeValue(getter(obj), allowedValues))
        {
            this.allowedValues = allowedValues;
        }

        /// <summary>
        /// Example: with allowed values A and B, a getter result of C becomes A. With an empty
        /// list, the result becomes default(TCol).
        /// </summary>
        private static TCol SafeValue(TCol value, KeyValueList<TCol> values)
        {
            if (!values.Values.Contains(value)) {
                value = (values.Values.Count > 0 ? values.Values[0] : default(TCol));
            }
            return value;
        }

        protected override DataGridViewColumn CreateColumn()
        {
            // Binding ValueMember to "Value" matches the values that SafeValue keeps, so a cell's
            // value is one of the combo's items whenever the list has any.
            return new DataGridViewComboBoxColumn
            {
                DataSource = allowedValues.KeyValuePairs,
                DisplayMember = "Key",
                ValueMember = "Value"
            };
        }
    }
}
