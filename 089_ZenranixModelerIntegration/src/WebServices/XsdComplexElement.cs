/*
 * Writes XSD element declarations for an entity and its data members. The entry method adds a
 * named xsd:element. WriteMembers then adds a sequence with one declaration per member: attributes
 * become simple elements through XsdSimpleElement, and associations become a wrapper holding an
 * object element. That object element's members go back through WriteMembers, so recursion follows
 * ChildMembers to any depth.
 */
using System.Collections.Generic;
using System.Xml;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration.WebServices
{
	public class XsdComplexElement
	{
		/// <summary>
		/// isList only widens occurrence to 0..unbounded; otherwise no minOccurs or maxOccurs is
		/// written, so the XSD default of exactly one occurrence applies.
		/// </summary>
		public void BuildXsdAttribute(XmlNode parentElement, string elementName, IEntity entity, bool isList, IEnumerable<DataMember> members)
		{
			var attributeElement = XmlElementUtil.Create(parentElement, "xsd:element");
			XmlElementUtil.Attribute(attributeElement, "name", elementName);
			if (isList)
			{
				XmlElementUtil.Attribute(attributeElement, "minOccurs", "0");
				XmlElementUtil.Attribute(attributeElement, "maxOccurs", "unbounded");
			}
			WriteMembers(attributeElement, entity, members);
		}
		
		private void WriteMembers(XmlNode parentElement, IEntity entity, IEnumerable<DataMember> members)
		{
			XmlElement sequence = XmlElementUtil.CreateSequence(parentElement);

			// Members that are neither DataAttribute nor DataAssociation, or whose Attribute or
			// Association is null, produce nothing, so the sequence can end up empty.
			foreach (DataMember member in members)
			{
				if (member is DataAttribute)
				{
					var attribute = (DataAttribute)member;

					if (attribute.Attribute != null)
					{
						AddAttribute(sequence, attribute);
					}
				}
				else if (member is DataAssociation)
				{
					var dataAssociation = (DataAssociation)member;

					if (dataAssociation.Association != null)
					{
						IAssociation association = dataAssociation.Association;

	                    // Picks the entity on the far side: when the current entity is the parent
	                    // or a specialization of it the target is ChildEntity, otherwise the
	                    // target is Parent.
	                    if (association.Parent == entity || entity.IsSpecializationOf(association.Parent))
	                    {
			                AddAssociation(sequence, dataAssociation, association.ChildEntity);
	                    }
	                    else
	                    {
			                AddAssociation(sequence, dataAssociation, association.Parent);
	                    }
					}
				}
			}
		}

		private void AddAttribute(XmlNode parentElement, DataAttribute dataAttribute)
		{
		    var complexElement = new XsdSimpleElement();
			complexElement.BuildXsd(parentElement, dataAttribute.ElementName, dataAttribute.IsOptional, Common.DataType.FromAttribute(dataAttribute.Attribute), dataAttribute.Attribute.Length);
		}

        private void AddAssociation(XmlNode parentElement, DataAssociation dataAssociation, IEntity entity)
		{
			IAssociation association = dataAssociation.Association;
			string name = dataAssociation.ElementName;
			string childName = dataAssociation.ObjectElementName;
			List<DataMember> childMembers = dataAssociation.ChildMembers;

			XmlElement associationElement = XmlElementUtil.Create(parentElement, "xsd:element");
			XmlElementUtil.Attribute(associationElement, "name", name);
			XmlElementUtil.Attribute(associationElement, "minOccurs", "0");

			var sequence = XmlElementUtil.CreateSequence(associationElement);
			XmlElement objectElement = XmlElementUtil.Create(sequence, "xsd:element");
			XmlElementUtil.Attribute(objectElement, "name", childName);
			XmlElementUtil.Attribute(objectElement, "minOccurs", "0");

			// Walking from the child side passes Parent as entity, so this holds and the object
			// element becomes unbounded; walking from the parent to ChildEntity keeps one
			// occurrence unless the association is many-to-many. Equality here is exact, with no
			// specialization check.
			if (association.Parent == entity || association.Type == AssociationType.ManyToMany)
			{
				XmlElementUtil.Attribute(objectElement, "maxOccurs", "unbounded");
			}

			WriteMembers(objectElement, entity, childMembers);
		}
	}
}
