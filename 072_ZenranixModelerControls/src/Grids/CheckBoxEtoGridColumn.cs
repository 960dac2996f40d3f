/*
 * Builds a check box grid column. The getter's bool is shown as a nullable checked state, and user
 * changes go to the setter. The column is marked editable only when Set was called. Each row's
 * check box is enabled only when both the setter exists and the Editable predicate allows that
 * row.
 */
using System;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids
{
    public class CheckBoxEtoGridColumn<TObj> : EtoGridColumn<TObj, bool>
    {
        public CheckBoxEtoGridColumn(EtoGridConfig<TObj> container, string caption, int width, Func<TObj, bool> getter) : base(container, caption, width, getter)
        {
        }
        
        protected override SortableEtoGridColumn CreateColumn()
        {
            // A null (indeterminate) check state is written back as false. If no setter was given,
            // the write does nothing. The public IsEditable overload used here includes the setter
            // check.
            var checkBoxCell = new CustomCheckBoxCell(Binding.Delegate((TObj obj) => (bool?)getter(obj), (obj, b) => _setter?.Invoke(obj, b.HasValue && b.Value)), IsEditable);

            return new SortableEtoGridColumn
            {
                DataCell = checkBoxCell,
                Editable = _setter != null
            };
        }

        private class CustomCheckBoxCell : CustomCellWithState<TObj>
        {
            private readonly IndirectBinding<bool?> checkedBinding;

            public CustomCheckBoxCell(IndirectBinding<bool?> checkedBinding, Func<TObj, bool> isEnabled) : base(isEnabled)
            {
                this.checkedBinding = checkedBinding;
            }

            protected override Control OnCreateCell(CellEventArgs args)
            {
                var checkBox = new CheckBox();
                checkBox.BindDataContext(c => c.Checked, checkedBinding);
                // Wrapping the check box in TableLayout.AutoSized keeps it at its natural size
                // rather than stretching it across the cell.
                return TableLayout.AutoSized(checkBox);
            }
        }
    }
}
