/*
 * A view with column positions that may be resizable, updated by passing a column index and a new
 * position.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.FormEditorControls.Columns
{
    public interface IViewWithColumns : IView
    {
        bool AllowResizing { get; }
        Rectangle GetColumnRectangle { get; }
        IList<int> ColumnPositions { get; }
        void SetColumnPosition(int index, int position);
    }
}
