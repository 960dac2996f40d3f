/*
 * Defines a grid column whose cell text comes from a per-row getter and whose clicks pass the row
 * object to a callback, with clicks routed in through the IGridColumn interface.
 */
using System;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace Zenranix.Modeler.Utility.Grids
{
    public class ButtonGridColumn<TObj> : GridColumn<TObj, string>, IGridColumn
    {
        private readonly Action<TObj> clickAction;

        internal ButtonGridColumn(GridConfig<TObj> container, [LocalizationRequired(true)] string caption, int width, Func<TObj, string> getButtonText, Action<TObj> clickAction) :
            base(container, caption, width, getButtonText)
        {
            this.clickAction = clickAction;
        }

        public override bool IsEditable(object obj)
        {
            return IsEditable(obj, false);
        }

        void IGridColumn.ExecuteClickAction(object obj)
        {
            // Clicks on rows that are not editable are ignored, and a null callback also does
            // nothing.
            if (!IsEditable(obj)) return;
            clickAction?.Invoke((TObj)obj);
        }

        protected override DataGridViewColumn CreateColumn()
        {
            return new DataGridViewButtonColumnEx();
        }
    }
}
