/*
 * Finds entities with duplicated access rules and raises one performance recommendation for each.
 * Two rules count as duplicates when their XPath constraints are equal and they share at least one
 * module role. GetEntityWithUsage scans every module's domain model, honouring cancellation. It
 * then attaches usage origins from two sources: database retrieves in microflows and usages on
 * pages inside list views, data views or data grids. DetectRecommendations builds a recommendation
 * per entity, adding usage locations only when some were found.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections; // KeyValuePair deconstruction on net48
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.DomainModel
{
    [Modeler.Utility.Service]
    internal class MXP010DuplicateAccessRuleOnEntityDetector: SingleBestPracticeDetectorBase
    {
        private const string MXP010 = "MXP010";

        protected override BestPractice BestPractice { get; } = new(
            BestPracticeCategory.Performance,
            MXP010,
            "Access rules are duplicated",
            BestPracticeBotDocCategoryToUrl.Mxp010,
            BestPracticeBotCodeGroup.DomainModel);

        /// <summary>
        /// Shared by HasDuplicateAccessRules; both comparer members delegate to a
        /// GenericEqualityComparer built from CompareAccessRules.
        /// </summary>
        private static IEqualityComparer<AccessRule> accessRuleComparer { get; } = new AccessRuleComparer();

        private class AccessRuleComparer: IEqualityComparer<AccessRule>
        {
            /// <summary>
            /// Example: rule A with roles {User, Admin} and rule B with roles {Admin} under the
            /// same constraint match because Admin appears in both. Identical constraints with
            /// disjoint role sets do not match.
            /// </summary>
            private static bool CompareAccessRules(AccessRule accessRuleA, AccessRule accessRuleB)
            {
                return CompareXPathConstraints(accessRuleA.XPathConstraint, accessRuleB.XPathConstraint)
                    && accessRuleA.ModuleRoleIds.Intersect(accessRuleB.ModuleRoleIds).Any();
            }

            private static bool CompareXPathConstraints(XPathConstraints.XPathConstraint xPathConstraintA, XPathConstraints.XPathConstraint xPathConstraintB)
            {
                // A null constraint on the first rule makes the pair unequal, so two rules that
                // both lack an XPath constraint are never reported as duplicates.
                if (xPathConstraintA is null)
                {
                    return false;
                }

                return xPathConstraintA.Equals(xPathConstraintB);
            }

            public bool Equals(AccessRule accessRuleA, AccessRule accessRuleB)
                => equalityComparerImplementation.Equals(accessRuleA, accessRuleB);

            public int GetHashCode(AccessRule obj)
                => equalityComparerImplementation.GetHashCode(obj);

            private IEqualityComparer<AccessRule> equalityComparerImplementation { get; } =
                new GenericEqualityComparer<AccessRule>(CompareAccessRules);
        }

        private static string L2Identified  => $"{MXP010}: Access rules are duplicated.";

        private static string ShortDescription => "Access rules are duplicated";

        private static string L2PotentialImpact => "XPath constraints in entity access rules may result in complex queries being added to security rules and could lead to slow queries on a large dataset.";

        private static string L2HowToFix => "Remove duplicated access rules from entity properties.";

        /// <summary>
        /// Maps each flagged entity to its usage origins, using an empty list when no relevant
        /// usage was found.
        /// </summary>
        private static IDictionary<IEntity, List<IDocumentObject>> GetEntityWithUsage(BestPracticeBotContext context)
        {
            var entities = context.ModuleProvider.GetModules()
                .SelectMany(m => m.DomainModel.Entities.Where(e => !context.Progress.IsInspectionCancelled && HasDuplicateAccessRules(e)))
                .ToDictionary(entity => entity.Identifier, entity => entity);

            // A scan cut short by cancellation is discarded entirely, so no recommendations come
            // out of a partial result.
            if (context.Progress.IsInspectionCancelled)
            {
                return new Dictionary<IEntity, List<IDocumentObject>>();
            }

            var usages = GetAllUsages(context, entities);
            return entities.ToDictionary(
                entity => entity.Value,
                entity => usages.ContainsKey(entity.Key)
                    ? usages[entity.Key]
                    : new List<IDocumentObject>()
                );
        }

        /// <summary>
        /// Groups the origin of every relevant usage under its entity identifier. Entities without
        /// usages get no key here, which GetEntityWithUsage handles with an empty list.
        /// </summary>
        private static Dictionary<EntityIdentifier, List<IDocumentObject>> GetAllUsages(BestPracticeBotContext context, 
            Dictionary<EntityIdentifier, IEntity> entities)
        {
            var allUsages = context.Usages.GetAllUsages();

            var relevantUsages = GetMicroflowUsages(entities, allUsages).ToList();
            // Microflow usages are added before page usages, so each entity's list keeps that
            // order.
            relevantUsages.AddRange(GetPageUsages(entities, allUsages));

            return relevantUsages
                .Select(usage => (usage.Identifier as EntityIdentifier, usage.Origin))
                .GroupBy(tuple => tuple.Item1, tuple => tuple.Item2)
                .ToDictionary(
                    group => group.Key,
                    actions => actions.ToList());
        }

        private static IEnumerable<Usage> GetMicroflowUsages(Dictionary<EntityIdentifier, IEntity> entities, IEnumerable<Usage> allUsages)
        {
            // Only database retrieve sources count. The cast reaches the source's container's
            // container, and usages whose outer container is disabled are skipped. The identifier
            // pattern restricts the result to entities already flagged.
            return allUsages
                .Where(usage => usage.Origin is DatabaseRetrieveSource
                                && !((DatabaseRetrieveSource) usage.Origin).Container.Container.IsDisabled()
                                && usage.Identifier is EntityIdentifier entityIdentifier
                                && entities.ContainsKey(entityIdentifier));
        }

        private static IEnumerable<Usage> GetPageUsages(Dictionary<EntityIdentifier, IEntity> entities, IEnumerable<Usage> allUsages)
        {
            // Only usages in page documents whose identifier is one of the flagged entity keys are
            // kept.
            var relevantUsages = allUsages
                .Where(u => u.Document is Modeler.WebUI.Forms.Documents.Pages.Page 
                            && entities.Select(e => e.Key).Contains(u.Identifier));

            // A page usage survives only if DomainModelUtils.CheckContainerType accepts its origin
            // against these three widget types.
            var possibleTypes = new[]
            {
                typeof(ListView),
                typeof(DataView),
                typeof(DataGrid)
            }.ToSet();

            return relevantUsages.Where(u => DomainModelUtils.CheckContainerType(u.Origin, possibleTypes));
        }

        private static bool HasDuplicateAccessRules(IEntity entity)
        {
            // One duplicate pair under accessRuleComparer is enough to flag the entity.
            return entity.AccessRules.Duplicates(x => x, accessRuleComparer).Any();
        }

        protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context)
        {
            return GetEntityWithUsage(context).Select(pair =>
            {
                // Deconstructs the dictionary entry into the entity and its usage origins.
                var (entity, usageLocations) = pair;

                var builder = BestPracticeBotRecommendation.CreateBuilder()
                    .WithBestPractice(BestPractice)
                    .WithShortDescriptionForL1(ShortDescription)
                    .WithL2Identified(L2Identified)
                    .WithL2PotentialImpact(L2PotentialImpact)
                    .WithL2HowToFix(L2HowToFix)
                    .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForEntity(entity));

                // Usage locations are attached only when non-empty. An entity with no usages still
                // gets a recommendation, with the entity itself as the cause location.
                if (usageLocations.Count > 0)
                {
                    builder.WithUsageLocations(usageLocations);
                }

                return builder.Build();
            });
        }
    }
}
