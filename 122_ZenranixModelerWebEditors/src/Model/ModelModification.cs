/*
 * Describes edits to a model as immutable records: creating an element from JSON, removing an
 * element, inserting one at an index of a container property, or setting a property value.
 */
using System;
using System.Text.Json.Nodes;

namespace Zenranix.Modeler.WebEditors.Model;

public abstract record ModelModification
{
    public record CreateElement(JsonObject ElementJson) : ModelModification;

    public record RemoveElement(Guid UnitId, Guid ElementId) : ModelModification;

    public record InsertElement(Guid UnitId,
        Guid ContainerId,
        string PropertyName,
        int Index,
        Guid ElementId) : ModelModification;

    public record SetProperty(Guid UnitId,
        Guid ContainerId,
        string PropertyName,
        JsonNode? Value) : ModelModification;
}
