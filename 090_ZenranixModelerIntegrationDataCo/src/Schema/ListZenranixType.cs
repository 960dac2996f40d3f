/*
 * Type for a list of entities, named for example "List of Order". It holds the entity and is never
 * allowed in keys.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public struct ListZenranixType : IZenranixType
{
    public ListZenranixType(string entityName, IEntity entity)
    {
        Name = "List of " + entityName;
        Entity = entity;
    }

    public bool IsSupportedInKey => false;
    public string Name { get; }

    public IEntity Entity { get; }
}
