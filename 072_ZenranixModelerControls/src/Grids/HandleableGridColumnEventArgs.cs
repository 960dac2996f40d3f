using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids;

/// <summary>
/// Adds support for handling the event eventargs. The default GridColumnEventArgs don't have a Handled property.
/// </summary>
public class HandleableGridColumnEventArgs : GridColumnEventArgs
{
    /// <summary>
    /// Handled starts false; handlers set it to stop further processing of the column event.
    /// </summary>
    public HandleableGridColumnEventArgs(GridColumn column) : base(column)
    {
    }

    public bool Handled { get; set; }
}
