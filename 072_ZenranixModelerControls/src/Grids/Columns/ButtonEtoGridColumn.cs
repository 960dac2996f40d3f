/*
 * Defines a grid column whose cells are buttons: each row shows a button labelled with the
 * localized text for that row's object, and clicking it runs the supplied action with that object.
 * The column passes the base class's getter and enabled check into a private ButtonCell, and marks
 * itself interactive and unsortable.
 */
using System;
using System.Linq.Expressions;
using Eto.Forms;
using Zenranix.Modeler.Controls.Labels;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Grids.Columns;

#pragma warning disable SA1649, SA1402

public class ButtonEtoGridColumn<TObj> : EtoGridColumn<TObj, LocalizableString> where TObj : class
{
    private readonly Action<TObj> action;

    protected override bool IsInteractive => true;

    internal ButtonEtoGridColumn(
        EtoGridConfig<TObj> container,
        LocalizableString caption,
        int width,
        Func<TObj, LocalizableString> getButtonText,
        Action<TObj> action)
        : base(container, caption, width, getButtonText)
    {
        this.action = action;
    }

    protected override SortableEtoGridColumn CreateColumn()
    {
        // getter is the label function given to the base constructor, so the button text and the
        // cell's display value come from the same function.
        var cell = new ButtonCell(getter, action, IsCellControlEnabled);

        return new SortableEtoGridColumn
        {
            DataCell = cell,
            Sortable = false
        };
    }

    private class ButtonCell : CustomCellWithState<TObj>
    {
        private readonly Func<TObj, string> getLabelFunc;
        private readonly Action<TObj> action;

        public ButtonCell(Func<TObj, LocalizableString> getLabelFunc, Action<TObj> action, Func<TObj, bool> isEnabled) : base(isEnabled)
        {
            this.getLabelFunc = o => getLabelFunc(o).LocalizedValue;
            this.action = action;
        }

        protected override Control OnCreateCell(CellEventArgs args)
        {
            var button = new Button
            {
                Command = new RelayCommand<TObj>(action)
            };
            // The row object becomes the command parameter, so the RelayCommand hands the clicked
            // row's object to action.
            button.BindDataContext(b => b.CommandParameter, (TObj o) => o);
            button.TextBinding.BindDataContext(Binding.Delegate(getLabelFunc));

            return button;
        }

        protected override string GetDisplayValue(TObj item)
        {
            return getLabelFunc(item);
        }
    }
}
