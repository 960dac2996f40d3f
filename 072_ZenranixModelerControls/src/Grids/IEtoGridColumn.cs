/*
 * Untyped column contract that a grid uses with object rows to read, sort, set and validate
 * values, run click actions, style cells, and build its Eto grid column.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids
{
    public interface IEtoGridColumn
    {
        object GetValue(object obj);
        object GetSortKey(object obj);
        bool HasSetter { get; }
        void SetValue(object obj, object value);
        void ExecuteClickAction(object obj);
        void ProcessCell(object obj, Cell cell);
        Result ValidateValue(string value);
        bool IsBold(object obj);
        Color? GetForeColor(object obj);
        SortableEtoGridColumn Column { get; }
        SortableEtoGridColumn CreateGridColumn();
    }
}
