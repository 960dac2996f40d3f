/*
 * Builds domain model entities, attributes and associations from an export mapping tree, and
 * writes them back onto the mapping elements. Generate resolves the root mapping element, gets or
 * creates its entity and fills it; filling sets the element's entity source, adds attributes for
 * value children and, for object children, creates or reuses associations and recurses. Wrapper
 * elements with a single object child can be skipped (inlined) so their child is mapped instead.
 * Two shared maps from the base class avoid duplicates across calls: one from a named schema type
 * to its entity, and one from a parent-and-name key to its association.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    internal class ExportMappingDomainModelGenerator : DomainModelGenerator
    {
        public ExportMappingDomainModelGenerator(Element rootElement, IDomainModel domainModel) : base(rootElement, domainModel) { }

        public void Generate(ExportObjectMappingElement moe, SystemEntityType systemEntityType)
        {
            // false marks the root, which has no parent; this changes whether a single repeating
            // child can be inlined.
            var mappedMoe = GetMappedObjectElement(false, moe);
            var newEntity = GetEntity(mappedMoe, systemEntityType);
            var root = FillEntity(newEntity, mappedMoe, systemEntityType);
            rootEntities.Add(root);
        }

        public IEntity Root
        {
            // Null until Generate has run; with several Generate calls only the first root is
            // returned.
            get { return rootEntities.FirstOrDefault(); }
        }

        private IEntity FillEntity(IEntity newEntity, ExportObjectMappingElement moe, SystemEntityType systemEntityType)
        {
            // The entity is stored on the mapping element before its children are processed, so it
            // is set even if a child fails.
            moe.ExportEntitySource.Entity = newEntity;
            AddAttributes(newEntity, moe, systemEntityType);
            AddAssociations(newEntity, moe, systemEntityType);
            return newEntity;
        }

        private void AddAttributes(IEntity newEntity, ExportObjectMappingElement moe, SystemEntityType systemEntityType)
        {
            foreach (var child in moe.GetChildren<ExportValueMappingElement>())
            {
                // Each child gets its attribute linked, even when an attribute with that name is
                // already on the entity.
                var attr = GetAttribute(newEntity, systemEntityType, child);
                if (attr != null)
                {
                    child.Attribute = attr;
                    List<IAttr> attributes = newEntity.GetAttributes();
                    // A name check keeps an entity that is reused for a shared schema type from
                    // getting the same attribute twice.
                    if (!attributes.Any(attr1 => attr1.Name == attr.Name))
                    {
                        newEntity.AddAttribute((Attr)attr);
                        // The default value is fixed after adding, once the attribute belongs to
                        // the entity.
                        attr.FixDefaultValue();
                    }
                }
            }
        }

        private IAttr GetAttribute(IEntity newEntity, SystemEntityType systemEntityType, ExportValueMappingElement child)
        {
            // If attribute already exists get it
            var existingAttribute = newEntity.GetAttributes().FirstOrDefault(a => a.Name == child.QualifiedName.Name);
            // The lookup uses the raw element name, while a new attribute gets a name with invalid
            // characters replaced.
            if (existingAttribute != null)
            {
                return existingAttribute;
            }
            // DocumentData and Picture Element cannot be FileDocument or Image, the specialization attribute are generated separatly
            if (systemEntityType == SystemEntityType.FileDocument ||
                systemEntityType == SystemEntityType.Image)
                return null;

            var attrName = NameUtil.ReplaceInvalidChars(child.QualifiedName.Name, true);
            // Created as String, then retyped from the element's XML type; the length is copied
            // only when the schema element is found and is a value type.
            var attr = new Attr(newEntity, attrName, DomainModels.AttributeType.String);
            attr.SetType(child.XmlType);
            var e = rootElement.FindElementByPath(child.Path);
            if (e != null && e.IsValueType)
            {
                attr.Length = e.MaxLength;
            }
            return attr;
        }

        private void AddAssociations(IEntity parentEntity, ExportObjectMappingElement moe, SystemEntityType systemEntityType)
        {
            // Children are passed with hasParent true, so a non-required wrapper with exactly one
            // object child is always replaced by that child.
            IEnumerable<ExportObjectMappingElement> moeChildren = moe.GetChildren<ExportObjectMappingElement>().Select(c => GetMappedObjectElement(true, c));
            foreach (var c in moeChildren)
            {
                var xsdAssociation = new XsdAssociation(parentEntity, c.QualifiedName);
                IEntity entity;
                // The key is the parent entity plus the child's qualified name, so a second child
                // with the same name under the same parent reuses the first association and that
                // association's Parent entity.
                if (associations.ContainsKey(xsdAssociation))
                {
                    entity = associations[xsdAssociation].Parent;
                }
                else
                {
                    entity = GetEntity(c, SystemEntityType.None);
                    Association assoc;
                    // Both branches create a reference set from the child entity to the parent;
                    // only the single case sets owner Both, and not when the child resolves to the
                    // parent entity itself (a recursive type).
                    if (c.IsMany)
                    {
                        assoc = (Association)entity.AddAssociation(parentEntity);
                        assoc.Type = AssociationType.ReferenceSet;
                    }
                    else
                    {
                        assoc = (Association)entity.AddAssociation(parentEntity);
                        assoc.Type = AssociationType.ReferenceSet;
                        if (entity != parentEntity)
                            assoc.Owner = AssociationOwner.Both;
                    }
                    associations[xsdAssociation] = assoc;
                }
                c.ExportEntitySource.Association = associations[xsdAssociation];
                // Filling recurses into the child; children are plain entities, so no system
                // entity type is passed down.
                FillEntity(entity, c, SystemEntityType.None);
            }
        }

        private IEntity GetEntity(ExportObjectMappingElement moe, SystemEntityType systemEntityType)
        {
            // The entity name joins the element name with its type name when one is set; for
            // example element Order with type OrderType gives OrderOrderType before any naming
            // rules in GenerateEntity.
            string elementName = moe.Name;
            if (!string.IsNullOrEmpty(moe.TypeName))
            {
                elementName += moe.TypeName;
            }
            // The element must exist at the mapping's path; a missing one throws when SchemaType
            // is read.
            var rootEl = rootElement.FindElementByPath(moe.Path);
            var type = rootEl.SchemaType;
            IEntity newEntity;
            // Elements with the same named schema type share one entity; anonymous types always
            // get a new one.
            if (!type.XmlQualifiedName.IsEmpty)
            {
                // CAN'T USE GUIDS SINCE THIS CLASS IS USED FOR ARE-GENERATION AND THEN THE SAME ID IS USED FOR EVERY ENTITY
                if (beenThere.ContainsKey(type))
                    newEntity = beenThere[type];
                else
                {
                    newEntity = GenerateEntity(elementName, systemEntityType);
                    beenThere.Add(type, newEntity);
                }
            }
            else
            {
                newEntity = GenerateEntity(elementName, systemEntityType);
            }
            return newEntity;
        }

        private ExportObjectMappingElement GetMappedObjectElement(bool hasParent, ExportObjectMappingElement mappingElement)
        {
            // Recursion goes down one single child at a time until an element that may not be
            // inlined is reached, and that element is returned.
            if (MayNotBeInlined(hasParent, mappingElement))
            {
                return mappingElement;
            }
            return mappingElement.GetChildren<ExportObjectMappingElement>().Select(childMappingElement => GetMappedObjectElement(hasParent, childMappingElement)).First();
        }
        private bool MayNotBeInlined(bool hasParent, ExportObjectMappingElement mappingElement)
        {
            // Required elements, and elements with zero or several object children, are never
            // inlined. For example a non-required root wrapper whose only child has MaxOccurs
            // other than 1 stays as the root, so the repeating child becomes an associated entity.
            // A wrapper under a parent is inlined regardless.
            if (!mappingElement.MustBeMapped && mappingElement.GetChildren<ExportObjectMappingElement>().Count == 1)
            {
                if (!hasParent)
                {
                    return mappingElement.GetChildren<ExportObjectMappingElement>().Any(c => c.MaxOccurs != 1);
                }
                return false;
            }
            return true;
        }
    }
}
