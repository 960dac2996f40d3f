/*
 * Describes a page drag start: its id, defaulting to a new Guid, and the dragged element ids,
 * empty by default.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Zenranix.Modeler.WebEditors;


public class WebEditorDragStartEventArgs : EventArgs
{
    public Guid DragId { get; init; } = Guid.NewGuid();

    public IReadOnlyCollection<Guid> DraggedElements { get; init; } = ImmutableArray<Guid>.Empty;
}
