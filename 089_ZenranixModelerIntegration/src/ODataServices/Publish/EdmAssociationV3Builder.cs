/*
 * Builds an EDM Association element for one OData association set, named after the set and holding
 * two End children, the parent end first and then the child end.
 */
namespace Zenranix.Modeler.Integration.ODataServices.Publish;

using Zenranix.Common;
using Zenranix.Modeler.Utility;
using System.Xml.Linq;

[Service]
public class EdmAssociationV3Builder : IEdmAssociationV3Builder {

	public XElement Build(ODataAssociationSet associationSet, string namespaceName) {
		var element = new XElement(Namespaces.edm + "Association", new XAttribute("Name", associationSet.Name));

		element.Add(CreateEnd(associationSet.ParentEnd, namespaceName));
		element.Add(CreateEnd(associationSet.ChildEnd, namespaceName));

		return element;
	}

	private object CreateEnd(ODataAssociationEnd end, string namespaceName) {
		// Type joins namespace and entity name with a dot, so namespace "Shop" and entity "Order"
		// give "Shop.Order"; Multiplicity is the caption EnumUtil.GetCaption returns for the end's
		// multiplicity.
		return new XElement(Namespaces.edm + "End",
			new XAttribute("Type", namespaceName + "." + end.EntityName),
			new XAttribute("Multiplicity", EnumUtil.GetCaption(end.Multiplicity)),
			new XAttribute("Role", end.Role)
		);
	}
}
