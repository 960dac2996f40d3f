/*
 * Builds non-persistable entities, associations and attributes in a domain model from a tree of
 * JSON elements, walking it depth-first from the root. Generate creates the entities and records
 * the entity returned for the root as a layout root. SetPositions then lays out only the entities
 * this instance created, so it belongs after Generate. Each created entity, association and
 * attribute adds a line to Messages, and each entity is preceded by an empty line, giving a
 * readable log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class JsonDomainModelGenerator
    {
        private readonly IDomainModel domainModel;
        private readonly JsonElement rootElement;
        /// <summary>
        /// Entities passed to PositionSetter as layout roots; Generate adds the entity returned for
        /// the root element.
        /// </summary>
        private readonly IList<IEntity> rootEntities = new List<IEntity>();
        /// <summary>
        /// Every entity CreateEntity added; SetPositions skips layout when this is empty.
        /// </summary>
        private readonly HashSet<IEntity> generatedEntities = new HashSet<IEntity>();

        public JsonDomainModelGenerator(JsonElement rootElement, IDomainModel domainModel)
        {
            this.rootElement = rootElement;
            this.domainModel = domainModel;

            Messages = new List<string>();
        }

        public IList<string> Messages { get; }

        public void Generate()
        {
            // A null root makes Generate do nothing, leaving Messages empty and nothing to
            // position.
            if (rootElement == null)
            {
                return;
            }

            IEntity rootEntity = ProcessJsonElement(rootElement, null);
            rootEntities.Add(rootEntity);
        }

        /// <summary>
        /// Returns the entity that stands for element: a new entity for objects and wrappers, the
        /// container entity for values, and for arrays the entity produced by the first child item.
        /// </summary>
        private IEntity ProcessJsonElement(IJsonElement element, IEntity containerEntity)
        {
            var childElements = element.Children.OfType<IJsonElement>().ToList();
            switch (element.ElementType)
            {
                case ElementType.Object:
                case ElementType.Wrapper:
                    IEntity entity = CreateEntity(element.ExposedName);
                    if (containerEntity != null)
                    {
                        string associationName = element.ExposedAssociationName;
                        AssociationOwner associationOwner = element.Container.ElementType == ElementType.Object ? AssociationOwner.Both : AssociationOwner.Default;
                        // The new entity is passed as parentEntity, so AddAssociation is called on
                        // it with the container entity as the other end.
                        CreateAssociation(associationName, entity, containerEntity, associationOwner);
                    }

                    foreach (IJsonElement childElement in childElements)
                    {
                        ProcessJsonElement(childElement, entity);
                    }

                    return entity;

                case ElementType.Sequence:
                case ElementType.Array:
                case ElementType.NamedArray:
                    // By default an array adds no entity of its own, and its items attach to the
                    // enclosing entity.
                    IEntity newContainerEntity = containerEntity;
                    var containerElement = element.Container as IJsonElement;
                    // An intermediate entity is made only for an array whose container element is
                    // itself an array, with an entity above it. For example, an array of arrays
                    // under an object passes the object's entity through the outer array, while
                    // the inner array gets its own entity associated with it.
                    if (containerEntity != null && containerElement != null && containerElement.IsArray)
                    {
                        newContainerEntity = CreateEntity(element.ExposedName);
                        string associationName = element.ExposedAssociationName;
                        AssociationOwner associationOwner = element.Container.ElementType == ElementType.Object ? AssociationOwner.Both : AssociationOwner.Default;
                        CreateAssociation(associationName, newContainerEntity, containerEntity, associationOwner);
                    }

                    // Only the first child of a non-empty array is visited, so later items add
                    // nothing; an empty array returns the current container.
                    if (element.IsArray && childElements.Any())
                    {
                        return ProcessJsonElement(childElements.First(), newContainerEntity);
                    }

                    return newContainerEntity;

                case ElementType.Value:
                    CreateAttribute(element, containerEntity);
                    return containerEntity;

                default:
                    // Any other element type contributes nothing, and its children are not
                    // visited.
                    return null;
            }
        }

        private IEntity CreateEntity(string entityName)
        {
            string entitynameToUse = domainModel.GetUniqueEntityName(entityName, true);
            var entityToCreate = new Entity(domainModel, entitynameToUse);
            // Generated entities are non-persistable and are tracked in generatedEntities so that
            // SetPositions places them.
            entityToCreate.SetPersistable(false);
            domainModel.AddEntity(entityToCreate);

            generatedEntities.Add(entityToCreate);

            // The empty line separates each entity's block of messages from the previous block.
            Messages.Add(string.Empty);
            Messages.Add(string.Format("Created entity '{0}'.", entityToCreate.Identifier));

            return entityToCreate;
        }

        private void CreateAssociation(string associationName, IEntity parentEntity, IEntity childEntity, AssociationOwner associationOwner)
        {
            // An empty name falls back to an underscore, and a name failing the strict check gets
            // an underscore prefix, so X becomes _X.
            if (string.IsNullOrEmpty(associationName))
            {
                associationName = "_";
            }

            if (NameUtil.IsValidName(NameConfig.Strict, associationName).Failed)
            {
                associationName = string.Format("_{0}", associationName);
            }

            associationName = domainModel.UniqueAssociationName(associationName, true);
            AbstractAssociation association = parentEntity.AddAssociation(childEntity, associationName);
            association.Owner = associationOwner;

            Messages.Add(string.Format("Created association '{0}'.", association.Identifier));
        }

        private void CreateAttribute(IJsonElement element, IEntity entity)
        {
            string attributeName = element.ExposedName;
            // The attribute type kind comes from the JSON primitive type, and for string types the
            // length is taken from the element's MaxLength.
            IAttributeType attributeType = AttrUtil.ToAttributeType(element.PrimitiveType.ToAttributeTypeKind(), null);
            var attribute = new Attr(entity, attributeName, attributeType);
            var attributeType2 = attributeType as StringAttributeType;
            if (attributeType2 != null)
            {
                attributeType2.Length = element.MaxLength;
            }

            // The type is linked back to its attribute before the attribute is added to the
            // entity.
            attributeType.Container = attribute;
            entity.AddAttribute(attribute, -1);

            Messages.Add(string.Format("Created attribute '{0}' of type '{1}'.", attribute.Identifier, attribute.Type));
        }

        public void SetPositions()
        {
            if (generatedEntities.Any())
            {
                var setter = new PositionSetter(domainModel, generatedEntities, rootEntities);
                setter.SetPositions();
            }
        }
    }
}
