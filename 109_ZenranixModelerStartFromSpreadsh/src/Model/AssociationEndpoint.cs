/*
 * Names one side of an association by worksheet, column header and type, and copies the three
 * values into a JSON object.
 */
using System.Text.Json.Nodes;

namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class AssociationEndpoint
{
    public string WorkSheetName { get; set; }
    public string Header { get; set; }
    public string Type { get; set; }

    public JsonObject ToJsonObject()
    {
        return new JsonObject
        {
            { "workSheetName", WorkSheetName },
            { "header", Header },
            { "type", Type }
        };
    }
}
