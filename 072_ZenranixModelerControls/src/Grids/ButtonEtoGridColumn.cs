/*
 * Builds a grid column whose cells are buttons. Each button's label comes from the column getter
 * for that row. Clicking a button runs the given action, with the row object passed as the command
 * parameter. A button's enabled state follows only the column's Editable predicate, because this
 * column never needs a setter.
 */
using System;
using Eto.Forms;
using Eto.Forms.ThemedControls;

namespace Zenranix.Modeler.Controls.Grids
{
    public class ButtonEtoGridColumn<TObj> : EtoGridColumn<TObj, string>
    {
        private readonly Action<TObj> action;

        internal ButtonEtoGridColumn(EtoGridConfig<TObj> container, string caption, int width, Func<TObj, string> getButtonText, Action<TObj> action)
            : base(container, caption, width, getButtonText)
        {
            this.action = action;
        }
        
        protected override SortableEtoGridColumn CreateColumn()
        {
            // Passing false skips the setter check in IsEditable, so buttons stay enabled even
            // though Set is never called. With no Editable predicate, every row's button is
            // enabled.
            var buttonCell = new ButtonCell(getter, action, obj => IsEditable(obj, false));
            return new SortableEtoGridColumn
            {
                DataCell = buttonCell
            };
        }

        private class ButtonCell : CustomCellWithState<TObj>
        {
            private readonly Func<TObj, string> getLabelFunc;
            private readonly Action<TObj> action;

            public ButtonCell(Func<TObj, string> getLabelFunc, Action<TObj> action, Func<TObj, bool> isEnabled) : base(isEnabled)
            {
                this.getLabelFunc = getLabelFunc;
                this.action = action;
            }

            protected override Control OnCreateCell(CellEventArgs args)
            {
                var button = new Button()
                {
                    Command = new RelayCommand<TObj>(action)
                };
                // The command parameter is bound to the cell's data context, which is the row
                // object, so the action receives the row of the clicked button.
                button.BindDataContext(b => b.CommandParameter, (TObj o) => (object)o);
                button.TextBinding.BindDataContext(Binding.Delegate(getLabelFunc, null, null, null));
                return button;
            }
        }
    }
}
