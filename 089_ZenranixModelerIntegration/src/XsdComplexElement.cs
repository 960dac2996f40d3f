using System;
using System.Collections.Generic;
using System.Xml;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract;
namespace Zenranix.Modeler.Integration
{
	/// <summary>
	///   SOAP 1.1 asserts that:
	///
	///      If there is an XSD schema defining a structure, then that structure is represented by an XML element
	///      information item with a given [namespace name] and [local name],
	///
	///      whose [children] are element information items appearing in the order specified by the schema,
	///
	///      and all attributes (e.g., targetNamespace, elementFormDefault) from the schema also appear as
	///      appropriate attribute information items.
	///
	///      Within the IDL that this code generation consumes however there is no structure that represents the order of elements within a complex type,
	///      so we use sequence for now.
	/// </summary>
	public class XsdComplexElement
	{
		public void BuildXsdAttribute(
			XmlNode parentElement,
			string elementName,
			IEntity entity,
			bool isList,
			bool isOptional,
			bool isNillable,
			IEnumerable<IDataMember> members,
			bool optimizedXml)
		{
			System.Xml.XmlElement element = parentElement.Create(WsdlNamespaces.Xsd, "element")
				.Attribute("name", elementName);
			// Lists always get minOccurs 0 so an empty list can be sent with no items.
			if (isOptional || isList)
			{
				element.Attribute("minOccurs", "0");
			}
			if (isList)
			{
				// Lists are written with a minOccurs of 0 and an unbounded maxOccurs, because clients
				// can't detect the intent anyway; otherwise maxOccurs would default to 1.
				element.Attribute("maxOccurs", "unbounded");
			}
			if (isNillable)
			{
				element.Attribute("nillable", "true");
			}
			WriteMembers(element, entity, members, optimizedXml);
		}

		private void WriteMembers(XmlNode parentElement, IEntity entity, IEnumerable<IDataMember> members, bool optimizedXml)
		{
			XmlNode sequence = parentElement.CreateSequence();
			foreach (IDataMember member in members)
			{
				var dataAttribute = member as IDataAttribute;
				if (dataAttribute?.Attribute != null)
				{
					AddAttribute(sequence, dataAttribute);
					continue;
				}

				var dataAssociation = member as IDataAssociation;
				if (dataAssociation?.Association != null)
				{
					IAssociation association = dataAssociation.Association;

					// Although we are only interested in the child entity, it is the parent that defines the
					// entity, of which the attributes need to be exported.
					IEntity associationEntity = association.Parent == entity
						|| entity.IsSpecializationOf(association.Parent)
						? association.ChildEntity // If parent is the same as entity we need the childentity
						: association.Parent; // If parent is not the same as entity we need the parent.
					AddAssociation(sequence, dataAssociation, associationEntity, optimizedXml);
				}
			}
		}

		private void AddAttribute(XmlNode parentElement, IDataAttribute dataAttribute)
		{
			var xsdSimpleElement = new XsdSimpleElement();
			xsdSimpleElement.BuildXsd(
				dataAttribute,
				parentElement,
				dataAttribute.GetExposedName(),
				dataAttribute.IsOptional,
				dataAttribute.IsNillable,
				DataType.FromAttribute(dataAttribute.Attribute),
				dataAttribute.Attribute == null ? 0 : AttrUtil.GetLength(dataAttribute.Attribute));
		}

		private void AddAssociation(XmlNode parentElement, IDataAssociation dataAssociation, IEntity entity, bool optimizedXml)
		{
			IAssociation association = dataAssociation.Association;
			string elementName = dataAssociation.GetExposedItemName();
			IList<IDataMember> members = dataAssociation.ChildMembers;
			// Associations in XML are without tag names, however a tag name is required by the SOAP 1.1 Specification,
			// so unless the XML is optimized the association gets its own wrapping element.

			XmlNode assocationParent = optimizedXml ? parentElement : this.CreateAssociationElement(parentElement, dataAssociation);
			System.Xml.XmlElement element = assocationParent.Create(WsdlNamespaces.Xsd, "element")
				.Attribute("name", elementName)
				.Attribute("minOccurs", "0");

			// Repeating items: a both-owned association traversed from parent to a different
			// child, or any reference set. Everything else allows at most one item.
			if (
				//from parent to child when many-to-many or many-to-one
				(association.Owner == AssociationOwner.Both && association.Parent == entity && association.ChildEntity != entity)
				//from child to parent when one-to-many
				|| association.Type == AssociationType.ReferenceSet)
			{
				element.Attribute("maxOccurs", "unbounded");
			}
			// Recursion follows the associations listed in the member tree, so its depth is
			// bounded by that tree and not by the entity model.
			WriteMembers(element, entity, members, optimizedXml);
		}

		private XmlNode CreateAssociationElement(
			XmlNode parentElement,
			IDataAssociation dataAssociation)
		{
			string elementName = dataAssociation.GetExposedName();
			System.Xml.XmlElement element = parentElement.Create(WsdlNamespaces.Xsd, "element")
				.Attribute("name", elementName);
			if (dataAssociation.IsOptional)
			{
				element.Attribute("minOccurs", "0");
			}
			if (dataAssociation.IsNillable)
			{
				element.Attribute("nillable", "true");
			}
			return element.CreateSequence();
		}
	}
}
