/*
 * Produces a published OData service's contracts as strings: metadata, XML and JSON feeds, OpenAPI
 * with an optional server URL, and GraphQL; plus a PublishedContract.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public interface IODataContractGenerator
	{
		string Metadata(PublishedODataService service);

		string ServiceFeedXml(PublishedODataService service);

		string ServiceFeedJson(PublishedODataService service);

		string OpenApi(PublishedODataService service, Option<string> serverUrl);

		string GraphQL(PublishedODataService service);

		PublishedContract Contract(PublishedODataService service);
	}
}
