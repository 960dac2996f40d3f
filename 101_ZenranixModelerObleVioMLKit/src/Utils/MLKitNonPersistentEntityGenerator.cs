/*
 * Creates a new non-persistable entity in a domain model for a set of tensor mappings, adds one
 * attribute per mapping and points each mapping at its new attribute. GenerateAndMapEntity chooses
 * the entity name, creates the entity and then hands it to AddAndMapAttributes. Both steps append
 * lines to one shared message list, which is returned with the entity. An existing entity with the
 * requested name is never reused; a unique name is used instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.MLKit.Mappings;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Resources;

namespace Zenranix.Modeler.ObleVio.MLKit.Utils;

[Service]
class MLKitNonPersistentEntityGenerator : IMLKitEntityGenerator
{
    /// <summary>
    /// Passed to SetPersistable on each entity this class creates.
    /// </summary>
    const bool PERSISTABLE = false;

    const string CREATED_ATTRIBUTE_AND_USED_IT_IN_MAPPING_ELEMENT =
        "Created attribute '{0}' and used it in mapping element '{1}'.";

    const string FOUND_ENTITY_AND_USED_IT_IN_MAPPING_ELEMENT =
        "Found entity '{0}', there will be created a new entity with name '{1}'.";

    const string CREATED_ENTITY_AND_USED_IT_IN_MAPPING_ELEMENT =
        "Created entity '{0}' and used it in mapping element.";

    static void AddAndMapAttributes(IEntity entity,
                                    IEnumerable<TensorMappingElement> tensorMappingElements,
                                    [NotNull]
                                    IList<string> messages)
    {
        // Creates new TensorDimension objects with the same container and size, so
        // StaticTensorShape never shares instances with TensorShape.
        IEnumerable<TensorDimension> MapShape(IList<TensorDimension> tensorShape)
        {
            return tensorShape.Select
                (dimension => new TensorDimension(dimension.Container, dimension.Dimension));
        }

        foreach (TensorMappingElement mappingElement in tensorMappingElements)
        {
            // Must run before AddAndMapAttribute, which reads StaticTensorShape to choose the
            // attribute type. The copied dimensions are appended to whatever the list already
            // holds.
            mappingElement.StaticTensorShape.AddRange(MapShape(mappingElement.TensorShape));

            // A non-blank name on the currently linked attribute wins; otherwise the tensor name
            // is used. Either way, GetAutomaticallyMappedName then cleans the result.
            string name = string.IsNullOrWhiteSpace(mappingElement.Attribute?.Name) ?
                                mappingElement.TensorName :
                                mappingElement.Attribute?.Name;

            string attributeName = name.GetAutomaticallyMappedName();
            mappingElement.Attribute = AddAndMapAttribute(mappingElement, attributeName);
            
            IAttr AddAndMapAttribute(TensorMappingElement mappingElement, string attributeName)
            {
                // True when any static dimension exceeds 1. For example, shape [1, 3] gives true
                // and [1, 1] gives false. Such tensors become Binary attributes whatever their
                // TensorType.
                var isPureNumberStaticTensorShape = mappingElement.StaticTensorShape.Any(dimension => dimension.Dimension > 1);

                // The type of the previously linked attribute takes priority.
                // mappingElement.Attribute is still the old link here, because it is reassigned
                // only after this method returns.
                var attributeType = mappingElement.Attribute?.Type ??
                                    AttrUtil.ToAttributeType(
                                        isPureNumberStaticTensorShape
                                            ? AttributeTypeKind.Binary
                                            : mappingElement.TensorType.ToAttributeTypeKind());

                var attribute = new Attr(entity, attributeName, attributeType, ExportLevel.Hidden);
                entity.AddAttribute(attribute);

                if (attribute.Type is StringAttributeType stringType)
                {
                    stringType.Length = 0;
                }

                // An empty entry is added before each attribute message, to separate entries in
                // the returned list.
                messages.Add(string.Empty);
                messages.Add (string.Format(
                                  CREATED_ATTRIBUTE_AND_USED_IT_IN_MAPPING_ELEMENT,
                                  attribute.Identifier,
                                  mappingElement.TensorName));

                return attribute;
            }
        }
    }

    /// <summary>
    /// Uses exact, case-sensitive string equality and takes only the first match. The Option is
    /// empty when no entity has that name.
    /// </summary>
    static Option<IEntity> FindEntity(IDomainModel domainModel, string entityName)
    {
        return Option.From(domainModel.Entities.FirstOrDefault(e => e.Name == entityName));
    }

    public (IEntity Entity, IList<string> Messages) GenerateAndMapEntity(
        IUndoManagerProvider provider,
        IDomainModel domainModel,
        in string entityName,
        IEnumerable<TensorMappingElement> mappingElements)
    {
        // The entity is added to the domain model straight away, before it has any attributes.
        IEntity CreateEntity(string entityName)
        {
            var entity = new Entity(domainModel, entityName);
            entity.SetPersistable(PERSISTABLE);
            domainModel.AddEntity(entity);
            return entity;
        }

        var messages = new List<string>();
         
        string realEntityName = entityName;
        var option = FindEntity(domainModel, realEntityName);
        
        messages.Add(string.Empty);
        // On a name clash the existing entity is left untouched and only reported. The new entity
        // takes whatever name GetUniqueEntityName returns for the requested one.
        if (option.HasValue)
        {
            realEntityName = domainModel.GetUniqueEntityName(entityName);
            messages.Add(string.Format(
                             FOUND_ENTITY_AND_USED_IT_IN_MAPPING_ELEMENT,
                             option.Value.Identifier, realEntityName));
        }

        // The option is reused to hold the newly created entity, so from here on Value is always
        // present.
        option = Option.From(CreateEntity(realEntityName));
        messages.Add(string.Format(
                         CREATED_ENTITY_AND_USED_IT_IN_MAPPING_ELEMENT,
                         option.Value.Identifier));

        AddAndMapAttributes(option.Value, mappingElements, messages);

        return (option.Value, messages);
    }
}
