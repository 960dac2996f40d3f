namespace Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

/// <summary>
/// The domain model of a module: its entities and their associations.
/// </summary>
public interface IDomainModel : IAbstractUnit
{
    IReadOnlyList<IEntity> GetEntities();
    void AddEntity(IEntity entity);
    void RemoveEntity(IEntity entity);
}
