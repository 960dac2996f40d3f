/*
 * Writes a published OData service's metadata, service feed, OpenAPI and GraphQL schema to a path;
 * feed and OpenAPI also take an application root URL.
 */
namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	public interface IPublishedODataFileOperations
	{
		void SaveMetadata(PublishedODataService service, string path);

		void SaveServiceFeed(PublishedODataService service, ServiceDocumentType type, string path, string applicationRootUrl);

		void SaveOpenApi(PublishedODataService service, string path, string applicationRootUrl);

		void SaveGraphQLSchema(PublishedODataService service, string path);
	}
}
