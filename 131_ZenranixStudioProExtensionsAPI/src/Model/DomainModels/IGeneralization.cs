namespace Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

/// <summary>
/// Whether an entity inherits from another entity (IGeneralization) or not (INoGeneralization).
/// </summary>
public interface IGeneralizationBase : IElement
{
}

public interface IGeneralization : IGeneralizationBase
{
    IQualifiedName<IEntity> Generalization { get; set; }
}

public interface INoGeneralization : IGeneralizationBase
{
    bool Persistable { get; set; }
}
