/*
 * Builds an OData v3 entity type XElement using the given association sets.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public interface IEdmEntityTypeV3Builder
	{
		XElement Build(EntityType entityType, IList<ODataAssociationSet> associationSets);
	}
}
