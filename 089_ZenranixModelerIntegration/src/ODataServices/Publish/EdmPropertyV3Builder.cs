/*
 * Produces the EDM Property and NavigationProperty elements for the entity-type builder. It maps
 * the model's data-type kinds to Edm primitive type names and adds nullability, string length, the
 * mx marker on id members and any documentation.
 */
namespace Zenranix.Modeler.Integration.ODataServices.Publish;

using System;
using System.Xml.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

[Service]
public class EdmPropertyV3Builder : IEdmPropertyV3Builder {

	public XElement BuildProperty(PublishedMember publishedMember, DataType dataType) {
		var element = new XElement(Namespaces.edm + "Property",
			new XAttribute("Name", publishedMember.ExposedName),
			new XAttribute("Type", this.ConvertToEdmType(dataType)));

		if (!publishedMember.CanItBeEmpty) {
			element.Add(new XAttribute("Nullable", "false"));
		}

		// MaxLength is written only for string attributes with a limited length; a length of 200
		// gives MaxLength="200".
		if (publishedMember is PublishedAttribute { Attribute: { Type: StringAttributeType type } } && !type.HasUnlimitedLength) {
			element.Add(new XAttribute("MaxLength", type.Length));
		}

		if (publishedMember is PublishedId) {
			//IdAttributes are always added for specific reason not to be in the XML attribute list
			element.Add(new XAttribute(Namespaces.mx + "isAttribute", "false"));
		}

		var docElement = EdmDocumentationBuilder.GetDocumentation(publishedMember);
		if (docElement.HasValue) {
			element.Add(docElement.Value);
		}

		return element;
	}

	private string ConvertToEdmType(DataType type) {
		switch (type.Kind) {
			case DataTypeKind.String:
				return "Edm.String";

			case DataTypeKind.Integer:
				// Integer maps to the 64-bit Edm.Int64, which is also the type of association ends
				// demoted to Integer by the entity-type builder.
				return "Edm.Int64";

			case DataTypeKind.Decimal:
				return "Edm.Decimal";

			case DataTypeKind.DateTime:
				return "Edm.DateTimeOffset";

			case DataTypeKind.Binary:
				return "Edm.Binary";

			case DataTypeKind.Boolean:
				return "Edm.Boolean";

			// Any kind other than the six above throws, and the exception propagates out of
			// BuildProperty.
			default:
				throw new Exception(string.Format("Type {0} is not supported", type));
		}
	}

	public XElement BuildNavigationProperty(PublishedAssociationEnd associationEnd, ODataAssociationEnd associationFrom, ODataAssociationEnd associationTo, string namespaceName) {
		// Relationship is the namespace plus the name of the association set that owns the far
		// end, e.g. "Shop.Order_Customer". FromRole and ToRole come from the near and far ends.
		var element = new XElement(Namespaces.edm + "NavigationProperty",
			new XAttribute("Name", associationEnd.ExposedName),
			new XAttribute("Relationship", namespaceName + "." + associationTo.Container.Name),
			new XAttribute("FromRole", associationFrom.Role),
			new XAttribute("ToRole", associationTo.Role)
		);

		var docElement = EdmDocumentationBuilder.GetDocumentation(associationEnd);
		if (docElement.HasValue) {
			element.Add(docElement.Value);
		}

		return element;
	}
}
