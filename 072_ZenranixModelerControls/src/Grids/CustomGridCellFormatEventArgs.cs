/*
 * Extends grid cell formatting arguments with a localizable tooltip, which derived classes must
 * store and return.
 */
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Grids;

public abstract class CustomGridCellFormatEventArgs : GridCellFormatEventArgs
{
    protected CustomGridCellFormatEventArgs(GridColumn column, object item, int row) : base(column, item, row)
    {
    }

    public abstract LocalizableString ToolTip { get; set; }
}
