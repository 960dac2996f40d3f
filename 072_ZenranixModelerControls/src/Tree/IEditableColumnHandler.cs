using System;

namespace Zenranix.Modeler.Controls.Tree;

public interface IEditableColumnHandler
{
    /// <summary>
    /// Returns null when the handler has no opinion on whether the item is read-only.
    /// </summary>
    bool? IsItemReadOnly(object dataItem);

    /// <summary>
    /// The default accessors ignore subscriptions, so handlers that never request a commit need not
    /// implement this event.
    /// </summary>
    event EventHandler CommitEditRequested
    {
        add { }
        remove { }
    }
}
