/*
 * Fills an object mapping tree with entities, attributes and associations, reusing what the domain
 * model already has and creating the rest as non-persistable. Generate walks the mapping
 * depth-first from the root: each object element first gets an entity, then a generalization and
 * an association toward its parent's entity, then attributes for its value children, and then its
 * object children. Selections already on the mapping are kept, and each decision adds a line to
 * Messages. The schema tree given as rootElement is used only to look up type names and string
 * lengths by path. SetPositions lays out the generated entities afterwards, using the rootEntities
 * collected during Generate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class XmlDomainModelGenerator
    {
        private readonly IDomainModel domainModel;
        private readonly IElement rootElement;
        private readonly IList<IEntity> rootEntities = new List<IEntity>();
        private readonly HashSet<IEntity> generatedEntities = new HashSet<IEntity>();
        /// <summary>
        /// Image given to each entity this instance creates; it may be null.
        /// </summary>
        private readonly ImageIdentifier imageId;

        public XmlDomainModelGenerator(IElement rootElement, IDomainModel domainModel, ImageIdentifier imageId = null)
        {
            this.rootElement = rootElement;
            this.domainModel = domainModel;
            this.imageId = imageId;

            Messages = new List<string>();
        }

        public IList<string> Messages { get; }

        public void Generate(IObjectMappingElement rootObjectMappingElement)
        {
            AddObjectMappingElement(null, rootObjectMappingElement);
            // Read only after AddObjectMappingElement, because the root's entity is assigned
            // there.
            rootEntities.Add(rootObjectMappingElement.Entity);
        }

        /// <summary>
        /// Makes sure objectMappingElement.Entity is set, preferring a selection already made, then
        /// an entity found under the derived name, then a new entity.
        /// </summary>
        private void FindOrCreateEntity(IObjectMappingElement objectMappingElement)
        {
            if (objectMappingElement.Entity != null)
            {
                Messages.Add(string.Empty);
                Messages.Add(string.Format("Did not change entity selection '{0}' in object mapping element '{1}'.", objectMappingElement.Entity.Identifier, objectMappingElement.NameAndType));

                return;
            } 

            string entityName = string.Empty;

            // The preferred entity name is the local name of the schema type found at the mapping
            // element's path.
            IElement element = rootElement.FindElement(objectMappingElement.Path);
            var xmlElement = element as IXmlElement;
            string localName = xmlElement?.SchemaType == null ? null : XmlSchemaUtil.GetLocalName(xmlElement.SchemaType.XmlQualifiedName);
            if (!string.IsNullOrEmpty(localName))
            {
                entityName = XmlSchemaUtil.GetLocalName(xmlElement.SchemaType.XmlQualifiedName);
            }
             
            // Without a type name, a choice element falls back to "ChoiceBase" and any other
            // element to the mapping element's own name.
            if (string.IsNullOrEmpty(entityName))
            {
                // Creating an empty entity (because there isn't a schema element)
                entityName = objectMappingElement.ElementType == ElementType.Choice ? "ChoiceBase" : objectMappingElement.Name;
            }

            // Invalid characters are replaced and the first letter is upper-cased, so "order" is
            // looked up as "Order".
            entityName = NameUtil.ReplaceInvalidChars(entityName, true);
            entityName = StringUtil.UpperCaseFirst(entityName);

            // A found entity is reused but not added to generatedEntities, so SetPositions will
            // not place it.
            IEntity entity = EntityUtil.FindEntity(domainModel, entityName);

            if (entity != null)
            {
                Messages.Add(string.Empty);
                Messages.Add(string.Format("Found entity '{0}' and used it in object mapping element '{1}'.", entity.Identifier, objectMappingElement.NameAndType));
            }
            else
            {
                // A new entity gets a unique name and the image, and is non-persistable.
                string entitynameToUse = domainModel.GetUniqueEntityName(entityName, true);
                entity = new Entity(domainModel, entitynameToUse);
                entity.ImageId = imageId;
                ((Entity)entity).SetPersistable(false);
                domainModel.AddEntity(entity);

                generatedEntities.Add(entity);

                Messages.Add(string.Empty);
                Messages.Add(string.Format("Created entity '{0}' and used it in object mapping element '{1}'.", entity.Identifier, objectMappingElement.NameAndType));
            }

            objectMappingElement.Entity = entity;
        }

        private void AddValueMappingElement(IEntity entity, IValueMappingElement valueMappingElement)
        {
            // Attribute names are cleaned the same way as entity names, and the match against
            // existing attributes ignores case, so an existing "orderid" satisfies "OrderId".
            string attributeName = NameUtil.ReplaceInvalidChars(valueMappingElement.Name, true);
            attributeName = StringUtil.UpperCaseFirst(attributeName);

            IAttr attribute = entity.GetAttributes(true).FirstOrDefault(a => string.Equals(a.Name, attributeName, StringComparison.CurrentCultureIgnoreCase));

            if (attribute != null)
            {
                Messages.Add(string.Format("Found attribute '{0}' and used it in value mapping element '{1}'.", attribute.Identifier, valueMappingElement.Name));
            }
            else
            {
                IAttributeType attributeType = AttrUtil.ToAttributeType(valueMappingElement.PrimitiveType.ToAttributeTypeKind(), null);
                attribute = new Attr(entity, attributeName, attributeType);
                attributeType.Container = attribute;
                entity.AddAttribute((Attr)attribute, -1);

                // Should not set a length because many services allow 'unlimited' lengths, e.g. varchar(max)
                var stringAttributeType = attribute.Type as StringAttributeType;
                if (stringAttributeType != null)
                {
                    // Length 0 is the starting length; a schema length replaces it only when the
                    // path resolves to a value element whose MaxLength is not -1.
                    stringAttributeType.Length = 0;
                    // Set length from schema
                    IElement schemaElement = rootElement.FindElement(valueMappingElement.Path);
                    if (schemaElement != null && schemaElement.IsValueType && schemaElement.MaxLength != -1)
                    {
                        stringAttributeType.Length = schemaElement.MaxLength;
                    }
                }

                Messages.Add(string.Format("Created attribute '{0}' and used it in value mapping element '{1}'.", attribute.Identifier, valueMappingElement.Name));
            }

            valueMappingElement.Attribute = attribute;
        }

        /// <summary>
        /// baseMappingEntity is the entity of the enclosing object mapping element, or null for the
        /// root.
        /// </summary>
        private void AddObjectMappingElement(IEntity baseMappingEntity, IObjectMappingElement objectMappingElement)
        {
            FindOrCreateEntity(objectMappingElement);
            IEntity entity = objectMappingElement.Entity;

            // The root has no direct parent, so it gets neither a generalization nor an
            // association.
            if (objectMappingElement.DirectParent != null)
            {
                SetGeneralization(baseMappingEntity, objectMappingElement, entity);
                SetAssociations(baseMappingEntity, objectMappingElement, entity);
            }

            foreach (IValueMappingElement valueChild in objectMappingElement.ValueChildren)
            {
                AddValueMappingElement(objectMappingElement.Entity, valueChild);
            }

            foreach (IObjectMappingElement objectChild in objectMappingElement.ObjectChildren)
            {
                AddObjectMappingElement(objectMappingElement.Entity, objectChild);
            }
        }

        private void SetGeneralization(IEntity baseMappingEntity, IObjectMappingElement objectMappingElement, IEntity entity)
        {
            // Only children of a choice or inheritance node become specializations of the parent
            // entity.
            if (!objectMappingElement.DirectParent.IsChoiceOrInheritanceType)
            {
                return;
            }

            // Generated option entities are also treated as layout roots.
            if (generatedEntities.Contains(entity))
            {
                rootEntities.Add(entity);
            }

            // The generalization is set only when the entity has none yet and is neither the base
            // entity nor one of the base entity's generalizations.
            if (!entity.HasGeneralization && baseMappingEntity != null && !baseMappingEntity.GeneralizationsIncludingSelf().Contains(entity))
            {
                // Both sides must share persistability, so a generated, non-persistable entity
                // under a persistable base is left unchanged and a message is logged.
                if (baseMappingEntity.Persistable == entity.Persistable)
                {
                    entity.SetGeneralization(baseMappingEntity);
                    Messages.Add(string.Format("Set generalization of '{0}' to entity '{1}'.", entity.Identifier, baseMappingEntity.Name));
                }
                else
                {
                    Messages.Add(string.Format("Did not change generalization of '{0}' because it would impact the entity persistency.", entity.Identifier));
                }
            }
        }

        private void SetAssociations(IEntity baseMappingEntity, IObjectMappingElement objectMappingElement, IEntity entity)
        {
            // Options under a choice or inheritance node take over that node's association instead
            // of getting their own.
            if (objectMappingElement.DirectParent.IsChoiceOrInheritanceType)
            {
                objectMappingElement.AssociationId = objectMappingElement.DirectParent.AssociationId;
                if (objectMappingElement.AssociationId != null)
                {
                    Messages.Add(string.Format("Found association '{0}' and used it in object mapping element '{1}'.", objectMappingElement.AssociationId, objectMappingElement.NameAndType));
                }

                return;
            }

            IList<IAssociation> allowedAssociations = objectMappingElement.GetAllowedAssociations();
            // A current association that is still allowed is kept as it is.
            if (allowedAssociations.Contains(objectMappingElement.Association))
            {
                Messages.Add(string.Format("Did not change association selection '{0}' in object mapping element '{1}'.", objectMappingElement.Association.Identifier, objectMappingElement.NameAndType));
                return;
            }

            // Otherwise the first allowed association is used, and a new one is created only when
            // none is allowed and a parent entity exists.
            IAssociation association = allowedAssociations.FirstOrDefault();
            if (association != null)
            {
                Messages.Add(string.Format("Found association '{0}' and used it in object mapping element '{1}'.", association.Identifier, objectMappingElement.NameAndType));
                objectMappingElement.AssociationId = association.Identifier;
            }
            else if (baseMappingEntity != null)
            {
                string associationName = entity.Container.UniqueAssociationName(entity.Name, baseMappingEntity.Name, true);

                association = entity.AddAssociation(baseMappingEntity, associationName);
                // The new association is a reference from the entity to the parent entity, and its
                // owner is set to both for a single-valued mapping unless the entity refers to
                // itself.
                association.Type = AssociationType.Reference;
                if (!objectMappingElement.GetIsMany() && entity != baseMappingEntity)
                {
                    association.Owner = AssociationOwner.Both;
                }

                Messages.Add(string.Format("Created association '{0}' and used it in object mapping element '{1}'.", association.Identifier, objectMappingElement.NameAndType));
                objectMappingElement.AssociationId = association.Identifier;
            }
        }

        public void SetPositions()
        {
            // Runs whether or not entities were created, and rootEntities may include reused
            // entities such as the root's.
            var setter = new PositionSetter(domainModel, generatedEntities, rootEntities);
            setter.SetPositions();
        }
    }
}
