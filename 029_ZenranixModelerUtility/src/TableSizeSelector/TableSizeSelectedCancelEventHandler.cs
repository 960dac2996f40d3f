using System;

namespace Zenranix.Modeler.Utility.TableSizeSelector
{
    /// <summary>
    /// Represents a method that will handle the TableSizeSelectedCancel event.
    /// </summary>
    /// <param name="sender">The source object</param>
    /// <param name="e">The event data</param>
    public delegate void TableSizeSelectedCancelEventHandler(object sender, EventArgs e);
}
