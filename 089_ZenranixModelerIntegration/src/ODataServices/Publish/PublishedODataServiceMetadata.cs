/*
 * Collects, from a published OData service, the wrappers the EDM builder consumes. These are
 * entity types keyed by entity id, entity sets tied to their entity type, navigation property
 * pairs, one action per microflow, and enumerations. All wrapping happens once in the constructor.
 * CreateEntityContainer then makes the Entities container in the service namespace, carrying
 * description and capability annotations.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Vocabularies;
using Microsoft.OData.Edm.Vocabularies.V1;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    internal class PublishedODataServiceMetadata
    {
        private readonly PublishedODataService service;

        private readonly Dictionary<EntityIdentifier, MetadataEntityType> entityTypes;
        private readonly List<MetadataEntitySet> entitySets;
        private readonly List<DataAssociationNavigationPropertyPair> navigationPropertyPairs;
        private readonly bool allowQuerySegment;
        private readonly List<MetadataAction> actions;
        private readonly List<ODataEnumeration> enumerations;

        public PublishedODataServiceMetadata(PublishedODataService service)
        {
            this.service = service;
            // ToDictionary throws if two published entity types share an entity id.
            entityTypes = service.EntityTypes.Select(r => new MetadataEntityType(r)).ToDictionary(r => r.EntityId);
            // Each entity set must name an entity type published in the service, or the lookup
            // throws KeyNotFoundException.
            entitySets = service.EntitySets.Select(r => new MetadataEntitySet(r, entityTypes[r.EntityType.EntityId])).ToList();
            // Without PublishAssociations, no navigation properties are produced.
            navigationPropertyPairs = service.PublishAssociations
                ? service.PublishedAssociationEndPairs().Select(pair => new DataAssociationNavigationPropertyPair(pair)).ToList()
                : [];
            // Query segments are declared supported only when every entity set's ReadMode is a
            // ReadSource; with no entity sets, All returns true.
            allowQuerySegment = service.EntitySets.All(r => r.ReadMode is ReadSource);
            actions = service.Microflows.Select(m => new MetadataAction(m)).ToList();
            enumerations = service.Enumerations.Select(publishedEnumeration => new ODataEnumeration(publishedEnumeration)).ToList();
        }
        
        private string NamespaceName => service.NamespaceName;

        private string EntityContainerName => "Entities";

        public Annotated<EdmEntityContainer> CreateEntityContainer()
        {
            EdmEntityContainer entityContainer = new EdmEntityContainer(NamespaceName, EntityContainerName);

            var vocabularyAnnotations = new List<IEdmVocabularyAnnotation>();

            // Summary maps to the Core Description term and Description to LongDescription, and
            // each is skipped when null or empty.
            if (!string.IsNullOrEmpty(service.Summary))
            {
                vocabularyAnnotations.Add(new EdmVocabularyAnnotation(entityContainer, CoreVocabularyModel.DescriptionTerm, new EdmStringConstant(service.Summary)));
            }

            if (!string.IsNullOrEmpty(service.Description))
            {
                vocabularyAnnotations.Add(new EdmVocabularyAnnotation(entityContainer, CoreVocabularyModel.LongDescriptionTerm, new EdmStringConstant(service.Description)));
            }

            // Batch and cross-join are declared unsupported, and application/json is the only
            // format listed.
            vocabularyAnnotations.Add(CapabilitiesVocabulary.BatchSupported(entityContainer, false));
            vocabularyAnnotations.Add(CapabilitiesVocabulary.CrossJoinSupported(entityContainer, false));
            vocabularyAnnotations.Add(CapabilitiesVocabulary.QuerySegmentSupported(entityContainer, allowQuerySegment));

            vocabularyAnnotations.Add(CapabilitiesVocabulary.SupportedFormats(entityContainer, "application/json"));

            return new Annotated<EdmEntityContainer>(entityContainer, vocabularyAnnotations);
        }

        public IEnumerable<MetadataEntityType> EntityTypes => entityTypes.Values;

        public IEnumerable<MetadataEntitySet> EntitySets => entitySets;

        public IEnumerable<DataAssociationNavigationPropertyPair> NavigationPropertyPairs => navigationPropertyPairs;

        public IEnumerable<MetadataAction> Actions => actions;

        public IEnumerable<ODataEnumeration> Enumerations => enumerations;
    }
}
