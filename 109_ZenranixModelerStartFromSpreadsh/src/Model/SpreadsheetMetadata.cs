/*
 * Names the module and the ids of the entities and associations created in it.
 */
namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class SpreadsheetMetadata
{
    public string ModuleName { get; init; }

    public List<EntityId> EntityIds { get; init; }

    public List<AssociationId> AssociationIds { get; init; }
}
