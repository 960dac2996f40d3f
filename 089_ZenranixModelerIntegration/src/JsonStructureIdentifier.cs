/*
 * Identifies a JSON structure by its module identifier plus its name and is labelled "JSON
 * structure" for users. All behaviour comes from the generic base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

[UINameAttribute("JSON structure")]
public class JsonStructureIdentifier : NamedDocumentIdentifier<JsonStructureIdentifier, JsonStructure>
{
    public JsonStructureIdentifier(ModuleIdentifier moduleIdentifier, string jsonStructureName) : base(moduleIdentifier, jsonStructureName)
    {
    }
}
