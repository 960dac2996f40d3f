/*
 * Identifies which page drag ended; DragId defaults to a fresh Guid if unset.
 */
using System;

namespace Zenranix.Modeler.WebEditors;


public class WebEditorDragEndEventArgs : EventArgs
{
    public Guid DragId { get; init; } = Guid.NewGuid();
}
