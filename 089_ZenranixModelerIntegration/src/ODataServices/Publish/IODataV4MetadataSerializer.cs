/*
 * Internal serializer writing a Microsoft.OData.Edm EdmModel to a metadata string.
 */
using Microsoft.OData.Edm;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal interface IODataV4MetadataSerializer
	{
		string Serialize(EdmModel edmModel);
	}
}
