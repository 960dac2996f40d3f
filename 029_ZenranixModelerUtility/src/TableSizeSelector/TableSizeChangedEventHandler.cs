using TableSizeEventArgs = Zenranix.Modeler.Controls.TableSizeSelector.TableSizeSelector.TableSizeEventArgs;

namespace Zenranix.Modeler.Utility.TableSizeSelector
{
    /// <summary>
    /// Represents a method that will handle the TableSizeChanged event.
    /// </summary>
    /// <param name="sender">The source object</param>
    /// <param name="e">The event data</param>
    internal delegate void TableSizeChangedEventHandler(object sender, TableSizeEventArgs e);
}
