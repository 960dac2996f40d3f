using TableSizeEventArgs = Zenranix.Modeler.Controls.TableSizeSelector.TableSizeSelector.TableSizeEventArgs;

namespace Zenranix.Modeler.Utility.TableSizeSelector
{
    /// <summary>
    /// Represents a method that will handle the TableSizeSelectedOK event.
    /// </summary>
    /// <param name="sender">The source object</param>
    /// <param name="e">The event data</param>
    internal delegate void TableSizeSelectedOKEventHandler(object sender, TableSizeEventArgs e);
}
