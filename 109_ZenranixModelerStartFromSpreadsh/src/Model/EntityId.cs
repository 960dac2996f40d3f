/*
 * Records the model ids of a created entity and its attributes and writes them as JSON keyed by
 * attribute name.
 */
using System.Text.Json.Nodes;

namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class EntityId
{
    public EntityId(string name, Guid id, IEnumerable<AttributeId> attributeIds)
    {
        Name = name;
        Id = id;
        AttributeIds = attributeIds;
    }

    public string Name { get; }
    IEnumerable<AttributeId> AttributeIds { get; }
    Guid Id { get; }

    public JsonObject ToJsonObject()
    {
        var attributeIdsJson = new JsonObject { };
        foreach (var attr in AttributeIds)
        {
            // Attribute names become keys, so two attributes with the same name make
            // JsonObject.Add throw.
            attributeIdsJson.Add(attr.Name, attr.Id);
        }
        return new JsonObject
        {
            { "id", Id },
            { "attributeIds", attributeIdsJson }
        };
    }
}
