/*
 * Pairs an association name with the id it received in the model.
 */
namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class AssociationId
{
    public AssociationId(string name, Guid id)
    {
        Name = name;
        Id = id;
    }

    public string Name { get; }

    public Guid Id { get; }
}
