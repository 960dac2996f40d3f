/*
 * Internal builder returning OData v3 metadata for a published service as a string.
 */
namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	internal interface IODataV3MetadataBuilder
	{
		string Build(PublishedODataService service);
	}
}
