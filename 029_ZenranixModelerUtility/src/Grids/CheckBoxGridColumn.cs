/*
 * Defines a grid column that shows a per-row boolean, read by the supplied getter, as a checkbox
 * cell built by CreateColumn.
 */
using System;
using System.Windows.Forms;
using JetBrains.Annotations;

namespace Zenranix.Modeler.Utility.Grids
{
    public class CheckBoxGridColumn<TObj> : GridColumn<TObj, bool>, IGridColumn
    {
        internal CheckBoxGridColumn(GridConfig<TObj> container, [LocalizationRequired(true)] string caption, int width, Func<TObj, bool> getter) :
            base(container, caption, width, getter)
        {
        }

        protected override DataGridViewColumn CreateColumn()
        {
            return new DataGridViewCheckBoxColumnEx();
        }
    }
}
