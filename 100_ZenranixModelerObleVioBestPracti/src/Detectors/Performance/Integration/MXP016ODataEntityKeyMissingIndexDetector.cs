/*
 * Reports key attributes of published OData entities that have no index, one recommendation per
 * attribute. The injected provider supplies the OData services. Their exposed entity types are
 * filtered to writable, local, persistable, non-OQL-view entities whose key has exactly one
 * member. Each remaining resource with a non-indexed, indexable key attribute is recorded under
 * that attribute. The attribute, its owning entity and the list of exposing resources then feed a
 * builder that adds usage locations and the shared non-indexed attribute fixer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.ODataServices.Publish;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections; // KeyValuePair deconstruction on net48

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Integration
{
    [Service]
    internal class MXP016ODataEntityKeyMissingIndexDetector : SingleBestPracticeDetectorBase
    {
        private const string MXP016 = "MXP016";

        /// <summary>
        /// Supplied by the constructor and queried once per detection run for the services to
        /// inspect.
        /// </summary>
        private readonly IBestPracticeBotPublishedODataServiceProvider oDataServiceProvider;

        protected override BestPractice BestPractice { get; } = new BestPractice(
            BestPracticeCategory.Performance,
            MXP016,
            "Entity exposed as OData with key that uses non-indexed attribute",
            BestPracticeBotDocCategoryToUrl.Mxp016,
            BestPracticeBotCodeGroup.IntegrationRepresentation);

        public MXP016ODataEntityKeyMissingIndexDetector(IBestPracticeBotPublishedODataServiceProvider oDataServiceProvider)
        {
            this.oDataServiceProvider = oDataServiceProvider;
        }

        private static string ShortDescription(string attributeName, string entityName)
        {
            return $"Non-indexed attribute '{attributeName}' of the entity '{entityName}' is used as a key for an OData source";
        }

        private static string L2Identified(string attributeName, string entityName)
        {
            return $"{MXP016}: Non-indexed attribute '{attributeName}' of the entity '{entityName}' is used as a key for an OData source.";
        }

        private static string L2PotentialImpact => "This may affect the time taken to process the data as an OData source.";

        private static string L2HowToFix(string attributeName, string entityName)
        {
            return $"Consider adding an index to the attribute '{attributeName}' of entity '{entityName}'.";
        }

        /// <summary>
        /// Added to every recommendation, because the advice only applies to the documented OData
        /// source case.
        /// </summary>
        private static string Note => "Note: only apply if your use case meets the one described in the documentation.";

        protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context)
        {
            return GetNonIndexedAttributesWithUsage(context)
                .Select(nonIndexed =>
                {
                    // Each entry unpacks into the key attribute, its owning entity and the
                    // resources that expose it.
                    var ((attribute, entity), usageLocations) = nonIndexed;
                    var attributeName = attribute.Name;
                    var entityName = entity.Name;

                    var recommendation = BestPracticeBotRecommendation
                        .CreateBuilder()
                        .WithBestPractice(BestPractice)
                        .WithShortDescriptionForL1(ShortDescription(attributeName, entityName))
                        .WithL2Identified(L2Identified(attributeName, entityName))
                        .WithL2PotentialImpact(L2PotentialImpact)
                        .WithL2HowToFix(L2HowToFix(attributeName, entityName))
                        .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForAttribute(attribute))
                        .WithNote(Note)
                        .WithFixer(new MXP003007016NonIndexedAttributeFixer());

                    // Usage locations are attached only when at least one exposing resource was
                    // recorded.
                    if (usageLocations.Count > 0)
                    {
                        recommendation.WithUsageLocations(usageLocations);
                    }

                    return recommendation.Build();
                });
        }

        /// <summary>
        /// The result maps each non-indexed key attribute paired with its entity to every OData
        /// resource that exposes it. A cancelled inspection yields an empty dictionary.
        /// </summary>
        private IDictionary<(IAttr, IEntity), List<IDocumentObject>> GetNonIndexedAttributesWithUsage(BestPracticeBotContext context)
        {
            // Where is deferred, so this filter and its cancellation test actually run during the
            // ForEach below, not at this point.
            var allOdataEntities = oDataServiceProvider.GetODataServices(context)
                // exposed resources for pre-configured OData services
                .SelectMany(o => o.EntityTypes)
                .Where(r =>
                    !context.Progress.IsInspectionCancelled &&
                    r.Entity.Capabilities.CanWrite.Successful &&  // Needs to be read/write to be able to act as OData source
                    !r.Entity.IsRemote &&   // remote entities cannot be OData sources
                    r.Entity.Source is not OqlViewEntitySource &&   // OQL view entities are virtual and cannot be exposed
                    r.Entity.Persistable && // OData entities need to be persistable
                    r.ChildMembers.Count(m => m.PartOfKey) == 1 // exactly one attribute is part of the key
                );

            // Checked here before any resource is enumerated.
            if (context.Progress.IsInspectionCancelled)
            {
                return new Dictionary<(IAttr, IEntity), List<IDocumentObject>>();
            }

            // key is the attribute, value is a list of OData exposures for the attribute
            var attributesToResources = new Dictionary<IAttr, List<IDocumentObject>>();

            // Returning from the lambda skips only the current resource, so after cancellation the
            // remaining resources are passed over one by one.
            allOdataEntities.ForEach(r =>
            {
                if (context.Progress.IsInspectionCancelled)
                {
                    return;
                }

                var nonIndexedSingleAttribute = GetNonIndexedSingleAttribute(r);

                if (!nonIndexedSingleAttribute.HasValue)
                {
                    // the key attribute of the entity is indexed or not suitable for indexing
                    return;
                }

                // Creates the list the first time an attribute is seen, so an attribute exposed by
                // several services collects all of its resources.
                if (!attributesToResources.ContainsKey(nonIndexedSingleAttribute.Value))
                {
                    attributesToResources[nonIndexedSingleAttribute.Value] = [];
                }

                attributesToResources[nonIndexedSingleAttribute.Value].Add(r);
            });

            // Attribute keys are already unique, so adding the container to each key cannot create
            // duplicate tuples.
            var nonIndexedAttrsWithUsages = attributesToResources.ToDictionary(
                o => (o.Key, o.Key.Container),
                o => o.Value);

            return nonIndexedAttrsWithUsages;
        }

        /// <summary>
        /// Returns the key attribute only when it is a published attribute of an indexable type
        /// that has no index. Otherwise it returns None.
        /// </summary>
        private static Option<IAttr> GetNonIndexedSingleAttribute(EntityType entityType)
        {
            var attributes = entityType.ChildMembers
                .Where(m => m.PartOfKey && m is PublishedAttribute publishedAttribute
                && DomainModelUtils.HasAttributeTypeSuitableForIndexing(publishedAttribute.Attribute.Type)
                && DomainModelUtils.IsMissingIndex(publishedAttribute.Attribute));

            // The caller has already limited keys to one member, so the count here is 0 or 1. An
            // already indexed key gives 0 and therefore None.
            if (attributes.Count() != 1)
            {
                return Option.None;
            }

            // The cast cannot fail because the filter above kept only published attributes.
            return Option.Some(((PublishedAttribute)attributes.Single()).Attribute);
        }
    }
}
