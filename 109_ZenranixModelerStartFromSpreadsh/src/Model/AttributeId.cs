/*
 * Pairs an attribute name with the id it received in the model.
 */
namespace Zenranix.Modeler.StartFromSpreadsheet.Model;

public class AttributeId
{
    public AttributeId(string name, Guid id)
    {
        Name = name;
        Id = id;
    }

    public string Name { get; }

    public Guid Id { get; }
}
