/*
 * Adds an entity for a business event to a domain model at a given location. It is built from
 * attribute definitions that may be null and an optional generalization entity. It also finds a
 * free location for placing such an entity.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.SyviNor;

public interface IEntityGenerator
{
    IEntity AddBusinessEventEntity(IModel model, IDomainModel domainModel, string entityName,
        IEnumerable<AttributeDefinitionModel?> attributes, Location point, IEntity? generalizationEntity);

    Location GetAvailableLocationForEntityInDomainModel(IDomainModel domainModel);
}
