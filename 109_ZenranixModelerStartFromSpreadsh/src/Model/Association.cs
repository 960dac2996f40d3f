/*
 * Describes a link between two worksheet columns and builds its JSON form, leaving out whichever
 * endpoint is null rather than writing a null entry.
 */
using System.Text.Json.Nodes;

namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class Association
{
    public AssociationEndpoint Child { get; init; }
    public AssociationEndpoint Parent { get; init; }
    public bool Enabled { get; init; }
    public string Name { get; set; }

    public JsonObject ToJsonObject()
    {
        var jsonObject = new JsonObject
        {
            { "name", Name },
            { "enabled", Enabled }
        };
        // Name and enabled are always written; endpoints are added only when present.
        if (Parent != null)
        {
            jsonObject.Add("parent", Parent.ToJsonObject());
        }
        if (Child != null)
        {
            jsonObject.Add("child", Child.ToJsonObject());
        }

        return jsonObject;
    }
}
