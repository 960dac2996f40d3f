/*
 * Type that refers to a single entity; the name gets a prefix, so "Order" becomes "Entity Order".
 * It is never allowed in keys.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema;

public struct EntityZenranixType : IZenranixType
{
    public EntityZenranixType(string name, IEntity entity)
    {
        Name = "Entity " + name;
        Entity = entity;
    }

    public bool IsSupportedInKey => false;
    public string Name { get; }

    public IEntity Entity { get; }
}
