/*
 * Declares a sortable grid column that also serves as a checkbox column: it keeps the given
 * checked binding, exposes no read-only binding and reports the base column's Editable flag.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids.Columns
{
    public class CheckBoxSortableEtoGridColumn : SortableEtoGridColumn, IEtoCheckBoxColumn
    {
        public CheckBoxSortableEtoGridColumn(IndirectBinding<bool?> checkedBinding)
        {
            CheckedBinding = checkedBinding;
        }

        public IndirectBinding<bool?> ReadOnlyBinding => null;
        public IndirectBinding<bool?> CheckedBinding { get; }
        bool IEtoCheckBoxColumn.Editable => base.Editable;
    }
}
