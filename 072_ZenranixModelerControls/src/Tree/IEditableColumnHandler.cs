using System;

namespace Zenranix.Modeler.Controls.Tree;

public interface IEditableColumnHandler
{
    /// <summary>
    /// Returns null when the handler has no opinion on whether the item is read-only.
    /// </summary>
    bool? IsItemReadOnly(object dataItem);

    /// <summary>
    /// A handler that never requests a commit implements it with accessors that ignore
    /// subscriptions (net48 runs no default bodies of interface members).
    /// </summary>
    event EventHandler CommitEditRequested;
}
