/*
 * Writes the metadata and service feed of a published OData service to files.
 */
namespace Zenranix.Modeler.Integration
{
	public interface IPublishedODataFileOperations
	{
		void SaveMetadata(PublishedODataService service, string path);

		void SaveServiceFeed(PublishedODataService service, string path);
	}
}
