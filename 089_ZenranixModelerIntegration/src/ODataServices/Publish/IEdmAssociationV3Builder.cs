/*
 * Builds an OData v3 association XElement from an association set within a namespace.
 */
using System.Xml.Linq;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public interface IEdmAssociationV3Builder
	{
		XElement Build(ODataAssociationSet associationSet, string namespaceName);
	}
}
