/*
 * Writes the contracts of published OData services to files and serves two interfaces that take
 * different service types. The public methods get their text from the injected contract generator.
 * The explicit interface members get it from the service itself instead. Every method ends in
 * Save, which skips a null or empty path and replaces an existing file by deleting it before
 * writing.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// Also serves the root generation's Zenranix.Modeler.Integration.IPublishedODataFileOperations
    /// (the published OData service editor of 040 exports through it).
    /// </summary>
    [Service]
    public class PublishedODataFileOperations : IPublishedODataFileOperations, Zenranix.Modeler.Integration.IPublishedODataFileOperations
    {
        private readonly IODataContractGenerator _contractGenerator;
        private readonly IUnsafeFileSystem _fileSystem;

        public PublishedODataFileOperations(IODataContractGenerator oDataContractGenerator, IUnsafeFileSystem unsafeFileSystem)
        {
            _contractGenerator = oDataContractGenerator;
            _fileSystem = unsafeFileSystem;
        }

        public void SaveServiceFeed(PublishedODataService service, ServiceDocumentType type, string path, string applicationRootUrl)
        {
            // Trailing slashes are removed before the root URL replaces the placeholder, so a root
            // ending in one or more slashes is inserted without them.
            var adjustedRootUrl = applicationRootUrl.TrimEnd('/');
            var serviceFeed = type.GetServiceFeed(_contractGenerator, service).Replace("{applicationRootUrl}", adjustedRootUrl);
            Save(serviceFeed, path);
        }

        public void SaveMetadata(PublishedODataService service, string path)
        {
            Save(_contractGenerator.Metadata(service), path);
        }

        public void SaveOpenApi(PublishedODataService service, string path, string applicationRootUrl)
        {
            // The OpenAPI document receives an example URI that the service builds from the root
            // URL.
            Save(_contractGenerator.OpenApi(service, service.ExampleUri(applicationRootUrl)), path);
        }

        public void SaveGraphQLSchema(PublishedODataService service, string path)
        {
            Save(_contractGenerator.GraphQL(service), path);
        }

        /// <summary>
        /// These explicit members take the other interface's service type, which renders its own
        /// metadata and feed strings, so the contract generator is not used.
        /// </summary>
        void Zenranix.Modeler.Integration.IPublishedODataFileOperations.SaveMetadata(Zenranix.Modeler.Integration.PublishedODataService service, string path)
        {
            Save(service.GetODataMetadataString(), path);
        }

        void Zenranix.Modeler.Integration.IPublishedODataFileOperations.SaveServiceFeed(Zenranix.Modeler.Integration.PublishedODataService service, string path)
        {
            // The feed's base URI gets the active configuration's root URL in place of the token.
            Save(service.GetODataServiceFeedString().Replace(service.TokenUri, service.ExampleUri), path);
        }

        private void Save(string content, string path)
        {
            // A null or empty path writes nothing and raises no error.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            
            if (_fileSystem.Exists(path))
                _fileSystem.Delete(path);
            
            _fileSystem.WriteAllText(path, content);
        }
    }
}
