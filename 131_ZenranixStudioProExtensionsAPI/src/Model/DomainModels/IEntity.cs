using Zenranix.StudioPro.ExtensionsAPI.UI;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

public interface IEntity : IElement, IReferableStructure, IContextMenuStructure
{
    IQualifiedName<IEntity> QualifiedName { get; }
    string Name { get; set; }
    string Documentation { get; set; }
    Location Location { get; set; }
    IGeneralizationBase Generalization { get; set; }

    IReadOnlyList<IAttribute> GetAttributes();
    void AddAttribute(IAttribute attribute);
    void RemoveAttribute(IAttribute attribute);

    /// <summary>
    /// Adds an association from this entity (the parent) to the other entity (the child).
    /// </summary>
    IAssociation AddAssociation(IEntity otherEntity);

    /// <summary>
    /// The associations of this entity in the given direction, limited to those with the other
    /// entity when it is given.
    /// </summary>
    IReadOnlyList<EntityAssociation> GetAssociations(AssociationDirection direction, IEntity? otherEntity);
}
