namespace Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

public interface IAssociation : IElement, IReferableStructure
{
    IQualifiedName<IAssociation> QualifiedName { get; }
    string Name { get; set; }
}

/// <summary>
/// Which associations of an entity to take: those where it is the parent, the child, or either.
/// </summary>
public enum AssociationDirection
{
    Parent,
    Child,
    Both,
}

/// <summary>
/// An association together with the entities at its two ends.
/// </summary>
public sealed record EntityAssociation(IAssociation Association, IEntity Parent, IEntity Child);
