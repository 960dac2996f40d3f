/*
 * Builds OData v3 XElements for a member's property from its data type, and for navigation
 * properties from association ends and a namespace.
 */
using System.Xml.Linq;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public interface IEdmPropertyV3Builder
	{
		XElement BuildProperty(PublishedMember publishedMember, DataType dataType);

		XElement BuildNavigationProperty(PublishedAssociationEnd associationEnd, ODataAssociationEnd associationFrom,
			ODataAssociationEnd associationTo, string namespaceName);
	}
}
