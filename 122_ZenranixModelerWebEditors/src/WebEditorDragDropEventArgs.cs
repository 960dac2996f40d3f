/*
 * Describes a drop from the page: the target element id, the JSON the page sent, and the modeler
 * objects cached from the drag.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text.Json.Nodes;

namespace Zenranix.Modeler.WebEditors;


public class WebEditorDragDropEventArgs : EventArgs
{
    public Guid ElementId { get; init; } = Guid.Empty;

    public JsonObject Data { get; init; } = new();

    public IReadOnlyList<object> ModelerDragData { get; init; } = ImmutableArray<object>.Empty;
}
