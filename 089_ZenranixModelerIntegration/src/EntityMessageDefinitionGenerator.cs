/*
 * Creates a new entity message definition for an entity, gives it a unique name and pre-selects
 * the entity's attributes.
 */
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.JsonSchema;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

public static class EntityMessageDefinitionGenerator
{
    public static EntityMessageDefinition Generate(IEntity entity, MessageDefinitionCollection container)
    {
        var message = new EntityMessageDefinition(container);
        message.ExposedEntity = new ExposedEntity(message, entity);
        // The name starts from the exposed entity's display name and is made unique against the
        // collection's names, ignoring case. The definition is not added to the collection here.
        message.Name = StringUtil.GetUniqueNameIgnoreCase(message.ExposedEntity.DisplayName, container.MessageDefinitions.Select(x => x.Name));
        // Attributes are selected only when the root element is an EntityElement.
        if (message.RootElement is EntityElement rootEntityElement)
            SelectFirstLevelAttributes(entity, rootEntityElement);
        return message;
    }

    private static void SelectFirstLevelAttributes(IEntity entity, EntityElement entityElement)
    {
        var exposedEntity = entityElement.ExposedEntity;
        // Own and inherited attributes all become direct children of the exposed entity. Nothing
        // deeper is added.
        var attributeData = entity.GetAttributes(includeInherited: true, includeSelf: true)
            .Select(x => new ExposedAttribute(exposedEntity, x));
        exposedEntity.Children.AddRange(attributeData);
    }
}
