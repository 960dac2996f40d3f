/*
 * Captures a published service's resources and association pairs when constructed, and builds the
 * entity container with fixed capability annotations. Each resource becomes a ResourceEntitySet.
 * Association pairs exist only when the service publishes associations; otherwise associations
 * surface as structural properties through MetadataProperty. Both lists are built once, so later
 * changes to the service are not reflected.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;

namespace Zenranix.Modeler.Integration
{
    internal class PublishedODataServiceMetadata
    {
        private readonly PublishedODataService service;
        private readonly List<ResourceEntitySet> entitySets;
        private readonly List<DataAssociationNavigationPropertyPair> navigationPropertyPairs;

        public PublishedODataServiceMetadata(PublishedODataService service)
        {
            this.service = service;
            entitySets = service.Resources
                .Select(r => new ResourceEntitySet(r))
                .ToList();

            // The empty list leaves the model builder's navigation loop with nothing to add.
            navigationPropertyPairs = service.PublishAssociations
                ? service.DataAssociationPairs()
                    .Select(pair => new DataAssociationNavigationPropertyPair(pair)).ToList()
                : new List<DataAssociationNavigationPropertyPair>();

        }

        private string NamespaceName => service.NamespaceName;
        /// <summary>
        /// The container name is fixed as Entities within the service namespace.
        /// </summary>
        private string EntityContainerName => "Entities";

        public Annotated<EdmEntityContainer> CreateEntityContainer()
        {
            EdmEntityContainer container = new EdmEntityContainer(NamespaceName, EntityContainerName);

            // The container advertises no batch support, no cross join, and JSON as its only
            // format.
            IEdmVocabularyAnnotation batchSupported = container.BatchSupported(false);
            IEdmVocabularyAnnotation crossJoinSupported = container.CrossJoinSupported(false);
            IEdmVocabularyAnnotation supportedFormats = container.SupportedFormats("application/json");
            return new Annotated<EdmEntityContainer>(container, new[] { batchSupported, crossJoinSupported, supportedFormats });
        }

        public IEnumerable<ResourceEntitySet> EntitySets => entitySets;
        public IEnumerable<DataAssociationNavigationPropertyPair> NavigationPropertyPairs => navigationPropertyPairs;
    }
}
