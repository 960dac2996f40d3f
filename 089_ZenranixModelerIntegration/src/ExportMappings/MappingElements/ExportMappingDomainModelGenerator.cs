/*
 * Builds domain-model entities, attributes and associations from a tree of export mapping elements
 * and points each mapping element back at what was generated for it. Generate resolves the first
 * element that may not be inlined and obtains an entity for it. FillEntity then links that entity
 * to the element, adds attributes for value children, and recurses through AddChildren for object
 * children. The inherited beenThere dictionary reuses entities per named schema type, and
 * associations reuses associations per parent entity and child name. Root returns the first entity
 * added by Generate.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.WebServices.Publish;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Images;

namespace Zenranix.Modeler.Integration.ExportMappings.MappingElements
{
    internal class ExportMappingDomainModelGenerator : DomainModelGenerator
    {
        public ExportMappingDomainModelGenerator(Element rootElement, DomainModel model, ImageIdentifier imageId, bool persistable)
            : base(rootElement, model, imageId, persistable)
        {
           
        }

        /// <summary>
        /// Each call appends one entity to rootEntities, but Root exposes only the first of them.
        /// </summary>
        public void Generate(MappingObjectElement moe, SystemEntityType systemEntityType)
        {
            MappingObjectElement mappedObjectElement = GetMappedObjectElement(false, moe);
            Entity newEntity = GetEntity(mappedObjectElement, systemEntityType);
            Entity entity = FillEntity(newEntity, mappedObjectElement, systemEntityType);
            rootEntities.Add(entity);
        }

        public Entity Root
        {
            get { return rootEntities.FirstOrDefault(); }
        }

        /// <summary>
        /// Descends through elements that may be inlined until it reaches one that may not. Select
        /// is lazy and First stops early, so only the first object child is followed. For example,
        /// an inlinable A with object children B and C resolves through B. First throws if an
        /// inlinable element has no object child.
        /// </summary>
        private static MappingObjectElement GetMappedObjectElement(bool hasParent, MappingObjectElement moe)
        {
            return moe.MayNotBeInlined(hasParent) ? moe : moe.Children.OfType<MappingObjectElement>().Select(c => GetMappedObjectElement(hasParent, c)).First();
        }

        private Entity FillEntity(Entity newEntity, MappingObjectElement moe, SystemEntityType systemEntityType)
        {
            // The element is linked before attributes and children are added, so it points at the
            // entity even when that entity is a reused one.
            moe.EntitySource.Entity = newEntity;

            AddAttributes(newEntity, moe, systemEntityType);
            AddChildren(newEntity, moe, systemEntityType);
            return newEntity;
        }

        private void AddAttributes(Entity newEntity, MappingObjectElement moe, SystemEntityType systemEntityType)
        {
            foreach (var child in moe.Children.OfType<MappingValueElement>())
            {
                Attr attribute = GetAttribute(newEntity, systemEntityType, child);
                if (attribute != null)
                {
                    child.Attribute = attribute;
                    // If the entity already has an attribute with this name, for example because
                    // it was reused for the same schema type, the new attribute is not added again
                    // and FixDefaultValue is not called. The child still gets the attribute
                    // returned above.
                    if (!newEntity.GetAttributes(true, true, false).Any(attr => attr.Name == attribute.Name))
                    {
                        newEntity.AddAttribute(attribute);
                        attribute.FixDefaultValue();
                    }
                }
            }            
        }

        private Attr GetAttribute(Entity newEntity, SystemEntityType systemEntityType, MappingValueElement child)
        {
            // For system entity types, an existing attribute with the same local name is reused,
            // so the element maps onto that attribute directly.
            if (systemEntityType != SystemEntityType.None)
            {
                var attributeFromEntity = newEntity.GetAttributes(true, true, false).FirstOrDefault(a => a.Name == child.QualifiedName.Name);
                if (attributeFromEntity != null)
                {
                    return attributeFromEntity;
                }
            }
            // None and the two Derived types fall through to a new String attribute that is then
            // retyped from XmlType. Any other system type without a matching attribute returns
            // null, and AddAttributes then skips that child.
            switch (systemEntityType)
            {
                case SystemEntityType.None:
                case SystemEntityType.DerivedFromFileDocument:
                case SystemEntityType.DerivedFromImage:
                    string name = NameUtil.ReplaceInvalidChars(child.QualifiedName.Name);
                    var attribute = new Attr(newEntity, name, AttributeType.String);

                    attribute.SetType(child.XmlType);

                    // Length is copied only when the schema element is found and is a value type;
                    // otherwise the attribute keeps its default length.
                    Element e = rootElement.FindElementByPath(child.Path);
                    if (e != null && e.IsValueType)
                    {
                        attribute.Length = e.MaxLength;
                    }
                    return attribute;
            }
            return null;
        }

        private void AddChildren(Entity parent, MappingObjectElement moe, SystemEntityType systemEntityType)
        {
            // Children are resolved with hasParent set to true, which can change the result of
            // MayNotBeInlined compared with the top-level call.
            foreach (var child in moe.Children.OfType<MappingObjectElement>().Select(c => GetMappedObjectElement(true, c)))
            {
                var association = new XsdAssociation(parent, child.QualifiedName);
                Entity newParent;
                // The key combines the parent entity and the child's qualified name. A repeat of
                // the same pair reuses the stored association and takes the entity from its
                // Parent.
                if (associations.ContainsKey(association))
                {
                    newParent = associations[association].Parent;
                }
                else
                {
                    newParent = GetEntity(child, SystemEntityType.None);
                    Association ass;
                    // Both branches create a Reference association from the child entity to the
                    // parent. Only the single-occurrence branch can also set the owner.
                    if (child.OccursMoreThanOnce)
                    {
                        ass = (Association) newParent.AddAssociation(parent, true);
                        ass.Type = AssociationType.Reference;
                    }
                    else
                    {
                        ass = (Association) newParent.AddAssociation(parent, true);
                        ass.Type = AssociationType.Reference;

                        if (newParent != parent)
                        { // sets only when necessary not to make report noise
                            ass.Owner = AssociationOwner.Both;
                        }
                    }
                    associations[association] = ass;
                }

                child.EntitySource.Association = associations[association];

                // Descendants are always filled with SystemEntityType.None, so the system type
                // given to Generate affects only the root entity.
                FillEntity(newParent, child, SystemEntityType.None);
            }
        }

        /// <summary>
        /// The entity name is the element name, with the local name of TypeName appended when
        /// TypeName is not empty. For example, "Order" with a type whose local name is "OrderType"
        /// gives "OrderOrderType".
        /// </summary>
        private Entity GetEntity(MappingObjectElement moe, SystemEntityType systemEntityType)
        {
            string entityName = moe.Name;
            if (moe.TypeName != "")
            {
                entityName += XmlSchemaUtil.CreateXmlQualifiedName(moe.TypeName).Name;
            }

            Element element = rootElement.FindElementByPath(moe.Path);
            SchemaType schemaType = element.SchemaType;

            Entity newEntity;

            // Named schema types are cached, so every element of the same named type shares one
            // entity, including the system type it was first generated with. Anonymous types,
            // which have an empty qualified name, get a fresh entity each time.
            if (!schemaType.XmlQualifiedName.IsEmpty)
            {
                if (beenThere.ContainsKey(schemaType))
                {
                    newEntity = beenThere[schemaType];
                }
                else
                {
                    newEntity = GenerateEntity(entityName, systemEntityType);
                    beenThere.Add(schemaType, newEntity);
                }
            }
            else
            {
                newEntity = GenerateEntity(entityName, systemEntityType);
            }
            return newEntity;
        }
    }
}
