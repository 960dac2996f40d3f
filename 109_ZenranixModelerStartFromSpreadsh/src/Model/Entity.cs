/*
 * Carries one worksheet's entity: its name, attributes, row data and column type description. Both
 * JSON parts are returned unchanged by the two To methods.
 */
using System.Text.Json.Nodes;
using Attribute = Zenranix.Modeler.StartFromSpreadsheet.Model.Attribute;
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class Entity
{
    public Entity(string name, IEnumerable<Attribute> attributes, JsonArray data)
    {
        Name = name;
        Attributes = attributes;
        // Every entity starts at the same fixed location, whatever its name or data.
        Location = new Location(999, 999);
        Data = data;
    }

    public string Name { get; set; }
    public Location Location { get; }
    public IEnumerable<Attribute> Attributes { get; }
    JsonArray Data { get; }

    public JsonNode WorkBookColumnTypes { private get; set; }

    public JsonArray ToJsonArray()
    {
        return Data;
    }

    public JsonNode ToWorkBookColumnTypesJsonArray()
    {
        // The setter is public but the getter is private, so this method is the only read path,
        // and it throws until a value has been assigned.
        if (WorkBookColumnTypes == null)
        {
            throw new NullReferenceException("WorkBookColumnTypes is not set at the moment it is needed");
        }
        return WorkBookColumnTypes;
    }
}
