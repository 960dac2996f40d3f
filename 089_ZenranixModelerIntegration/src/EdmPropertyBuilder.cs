/*
 * Turns data members and associations into EDM Property and NavigationProperty elements.
 * BuildProperty maps the modeler data type to an Edm type name. It adds Nullable, MaxLength, an
 * mx:isAttribute marker and documentation where they apply. BuildNavigationProperty names its
 * relationship with the namespace given at construction.
 */
using System;
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
	public class EdmPropertyBuilder
	{
		private readonly string namespaceName;

		public EdmPropertyBuilder(string namespaceName)
		{
			this.namespaceName = namespaceName;
		}

		public XElement BuildProperty(IDataMember dataMember, DataType dataType)
		{
			var element = new XElement(Namespaces.edm + "Property", 
								new XAttribute("Name", dataMember.GetExposedName()),
								new XAttribute("Type", ConvertToEdmType(dataType)));
			// Nullable is only written as false; for nillable members it is left out.
			if (!dataMember.IsNillable)
			{
				element.Add(new XAttribute("Nullable", "false"));
			}

			if (dataMember is IDataAttribute dataAttribute)
			{
				// MaxLength is added only for string attributes with a limited length.
				if (dataAttribute.Attribute.Type is StringAttributeType stringType && !stringType.HasUnlimitedLength)
				{
					element.Add(new XAttribute("MaxLength", stringType.Length));
				}
			}
			// System id attributes are flagged with mx:isAttribute="false".
			if (dataMember is ISystemIdDataAttribute)
			{
				element.Add(new XAttribute(Namespaces.mx + "isAttribute", "false"));
			}

			if (dataMember is IHasPublicDocumentation documentationMember)
			{
				var documentationElement = EdmDocumentationBuilder.GetDocumentation(documentationMember);
				if (documentationElement.HasValue)
				{
					element.Add(documentationElement.Value);
				}
			}

			return element;
		}

		private string ConvertToEdmType(DataType type)
		{
			switch (type.Kind)
			{
				case DataTypeKind.String:
				case DataTypeKind.Enumeration:
					return "Edm.String";

				case DataTypeKind.Integer:
					return "Edm.Int64";

				case DataTypeKind.Decimal:
					return "Edm.Decimal";

				case DataTypeKind.DateTime:
					return "Edm.DateTimeOffset";

				case DataTypeKind.Binary:
					return "Edm.Binary";

				case DataTypeKind.Boolean:
					return "Edm.Boolean";

				// Any kind not listed throws, and the exception propagates out of whichever Build
				// call requested the property.
				default:
					throw new Exception($"Type {type} is not supported");
			}
		}

		public XElement BuildNavigationProperty(IDataAssociation dataAssociation, ODataAssociationEnd associationFrom, ODataAssociationEnd associationTo)
		{
			var element = new XElement(Namespaces.edm + "NavigationProperty", 
						new XAttribute("Name", dataAssociation.GetExposedName()),
						new XAttribute("Relationship", $"{namespaceName}.{associationTo.Container.Name}"),
						new XAttribute("FromRole", associationFrom.Role),
						new XAttribute("ToRole", associationTo.Role));

			var documentationElement = EdmDocumentationBuilder.GetDocumentation(dataAssociation);
			if (documentationElement.HasValue)
			{
				element.Add(documentationElement.Value);
			}

			return element;
		}
	}
}
