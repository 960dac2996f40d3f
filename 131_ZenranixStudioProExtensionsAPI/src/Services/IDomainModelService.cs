/*
 * Queries associations in an app's domain model, returning each one as an EntityAssociation. It
 * can return all associations, those between two entities, or those of one entity in a given
 * direction.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Services;

using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

public interface IDomainModelService
{
    /// <summary>
    /// modules is a nullable params array, so callers may pass none, several, or null.
    /// </summary>
    IList<EntityAssociation> GetAllAssociations(IModel currentApp, params IModule[]? modules);
    IList<EntityAssociation> GetAssociationsBetweenEntities(IModel currentApp, IEntity parent, IEntity child);
    IList<EntityAssociation> GetAnyAssociationsBetweenEntities(IModel currentApp, IEntity entity1, IEntity entity2);
    IList<EntityAssociation> GetAssociationsOfEntity(IModel currentApp, IEntity entity, AssociationDirection associationDirection);
}
