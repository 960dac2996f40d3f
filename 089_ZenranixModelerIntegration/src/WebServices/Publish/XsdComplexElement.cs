/*
 * Writes XSD for an entity and its selected members. Each attribute becomes a simple element
 * through XsdSimpleElement. Each association becomes a nested pair of wrapper and object elements
 * whose members WriteMembers writes recursively, so the nesting depth follows the ChildMembers
 * tree. List elements and association object elements can repeat.
 */
using System.Collections.Generic;
using System.Xml;
using Zenranix.Modeler.DomainModels;
using Entity = Zenranix.Modeler.DomainModels.Entity;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
    public class XsdComplexElement
    {
        /// <summary>
        /// Creates one element for the entity; a list element gets minOccurs 0 and maxOccurs
        /// unbounded, while any other element keeps the XSD default of exactly one.
        /// </summary>
        public void BuildXsdAttribute(XmlNode parentElement, string elementName, Entity entity, bool isList, IEnumerable<DataMember> members)
        {
            XmlElement element = parentElement.Create("xsd:element");
            element.Attribute("name", elementName);
            if (isList)
            {
                element.Attribute("minOccurs", "0");
                element.Attribute("maxOccurs", "unbounded");
            }

            WriteMembers(element, entity, members);
        }

        /// <summary>
        /// Members that are neither attributes nor associations, and members whose domain attribute
        /// or association is null, produce no element.
        /// </summary>
        private void WriteMembers(XmlNode parentElement, Entity entity, IEnumerable<DataMember> members)
        {
            XmlElement sequence = parentElement.CreateSequence();

            foreach (var dataMember in members)
            {
                var dataAttribute = dataMember as DataAttribute;
                if (dataAttribute != null)
                {
                    if (dataAttribute.Attribute != null)
                        AddAttribute(sequence, dataAttribute);

                    continue;
                }

                var dataAssociation = dataMember as DataAssociation;
                if (dataAssociation != null)
                {
                    if (dataAssociation.Association != null)
                    {
                        // Picks the far end of the association relative to the current entity; a
                        // specialization of the parent also counts as the parent side, so it moves
                        // on to ChildEntity.
                        AbstractAssociation association = dataAssociation.Association;

                        // The current entity is the parent of the association: we take the child entity
                        if (association.Parent == entity || entity.IsSpecializationOf(association.Parent))
                             AddAssociation(sequence, dataAssociation, association.ChildEntity);
                        else // The current entity is the child of the association: we take the parent entity
                            AddAssociation(sequence, dataAssociation, association.Parent);
                    }
                }
            }
        }

        private void AddAttribute(XmlNode /* xml node*/ parentElement, DataAttribute /* export mapping element*/ attribute)
        {
            // The domain attribute's Length becomes the maxLength limit for strings;
            // XsdSimpleElement treats 0 as no limit.
            new XsdSimpleElement().BuildXsd(parentElement, attribute.ElementName, attribute.IsOptional, DataType.FromAttribute(attribute.Attribute), attribute.Attribute.Length);
        }

        /// <summary>
        /// Writes two optional elements: a wrapper named ElementName and, inside it, an element per
        /// object named ObjectElementName, whose content is the association's ChildMembers written
        /// for the given target entity.
        /// </summary>
        private void AddAssociation(XmlNode parentElement, DataAssociation dataAssociation, /* domain model */ Entity entity)
        {
            AbstractAssociation association = dataAssociation.Association;

            string elementName = dataAssociation.ElementName;
            string objectElementName = dataAssociation.ObjectElementName;
            var members = dataAssociation.ChildMembers;

            XmlElement association1 = parentElement.Create("xsd:element");
            association1.Attribute("name", elementName);
            association1.Attribute("minOccurs", "0");

            XmlElement sequence = association1.CreateSequence();

            XmlElement association2 = sequence.Create("xsd:element");
            association2.Attribute("name", objectElementName);
            // The inner element repeats when the target entity is the association's parent, or
            // when the association is a reference set in either direction; otherwise at most one
            // object appears. For example, starting from the child entity of an association that
            // is not a reference set, the target is the parent, so maxOccurs is unbounded.
            association2.Attribute("minOccurs", "0");
            // The current entity is the parent of the association
            if (association.Parent == entity || association.Type == AssociationType.ReferenceSet)
                    association2.Attribute("maxOccurs", "unbounded");

            WriteMembers(association2, entity, members);
        }
    }
}
