/*
 * Defines an editable grid column that shows a centred check box bound to a bool read from each
 * row object. Reads go through getter and writes through the base class's _setter, wrapped in one
 * nullable-bool DelegateBinding that both the cell and the sortable column receive. The cell
 * places its check box in an auto-sized TableLayout and, on each configure pass, pushes the row's
 * current value into it.
 */
using System;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Grids.Columns;

#pragma warning disable SA1649, SA1402

public class CheckBoxEtoGridColumn<TObj>(
    EtoGridConfig<TObj> container,
    LocalizableString caption,
    int width,
    Func<TObj, bool> getter)
    : EtoGridColumn<TObj, bool>(container, caption, width, getter) where TObj : class
{
    protected override bool CanEditData => true;

    protected override SortableEtoGridColumn CreateColumn()
    {
        // A null check box state is written as false; when _setter is null the write does nothing.
        var checkBoxBinding = new DelegateBinding<TObj, bool?>(obj => getter(obj), (obj, b) => _setter?.Invoke(obj, b is true));
        var cell = new CustomCheckBoxCell(checkBoxBinding, IsCellControlEnabled);

        return new CheckBoxSortableEtoGridColumn(checkBoxBinding)
        {
            DataCell = cell
        };
    }

    private class CustomCheckBoxCell : CustomCellWithState<TObj>
    {
        private readonly IndirectBinding<bool?> checkedBinding;

        public CustomCheckBoxCell(IndirectBinding<bool?>? checkedBinding, Func<TObj, bool> isEnabled) : base(isEnabled)
        {
            this.checkedBinding = checkedBinding;
            base.Properties.Add(GridUtils.ELEMENT_TYPE_PROPERTY_KEY, typeof(TObj));
        }

        protected override Control OnCreateCell(CellEventArgs args)
        {
            var checkBox = new CheckBox();
            checkBox.BindDataContext(c => c.Checked, checkedBinding);

            return TableLayout.AutoSized(checkBox, centered: true);
        }

        protected override void OnConfigureCell(CellEventArgs args, Control control)
        {
            base.OnConfigureCell(args, control);

            if (args.Item == null) return;
            if (control is not TableLayout tableLayout || !tableLayout.Children.Any()) return;
            if (tableLayout.Children.First() is not CheckBox checkBox) return;

            // A control can be configured for different rows, so the value is set again each time;
            // an item that is not a TObj throws.
            checkBox.Checked = checkedBinding?.GetValue(args.Item as TObj ?? throw new InvalidOperationException("Expected args.Item not to be null"));
        }

        protected override string? GetDisplayValue(TObj item)
        {
            // Gives "True" or "False", or null when there is no binding.
            return checkedBinding?.GetValue(item)?.ToString();
        }
    }
}
