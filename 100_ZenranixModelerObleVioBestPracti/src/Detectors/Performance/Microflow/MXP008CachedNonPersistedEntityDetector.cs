/*
 * Flags non-persistable entities that have associations classified as System.Session or
 * System.User, giving one recommendation per entity and kind. DetectRecommendations walks the
 * entities of every module, skips persistable ones, and asks GetAssociationWithKindsOf to group
 * each entity's associations by kind. Each group becomes a CachedNonPersistedEntityRecommendation.
 * Groups of kind Other are dropped, and the rest become recommendations whose usage locations are
 * the grouped associations. The pipeline is lazy, so entities are read and cancellation is checked
 * only as the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow
{
#pragma warning disable CS0618 // Type or member is obsolete

    [Service]
#pragma warning restore CS0618 // Type or member is obsolete
    public class MXP008CachedNonPersistedEntityDetector : SingleBestPracticeDetectorBase
    {
        private const string MXP008 = "MXP008";

        protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(
            BestPracticeBotContext context)
        {
            // Example: an entity with two SystemSession associations and one SystemUser
            // association yields two recommendations, one listing two associations and the other
            // listing one.
            return context.ModuleProvider.GetModules()
                .SelectMany(m => m.DomainModel.Entities)
                .Where(e => !context.Progress.IsInspectionCancelled && e.Persistable == false)
                .SelectMany(CreateEntityRecommendationsFor)
                .Where(p => p.AssociatedWith != AssociatedWithKind.Other)
                .Select(p => CreateAssistRecommendationFrom(p.Entity, p.AssociatedWith, p.Associations));
        }

        private BestPracticeBotRecommendation CreateAssistRecommendationFrom(IEntity entity,
            AssociatedWithKind associatedWith, IEnumerable<IAssociation> associations)
        {
            var associatedWithEntity = GetAssociatedWithDescription(associatedWith);
            string shortDescription =
                $"Non-persistable entity '{entity.Name}' is associated with the persistable entity '{associatedWithEntity}'";
            var l2Identified = $"MXP008: {shortDescription}";

            var l2PotentialImpact =
                "This may result in additional and unnecessary memory usage on the application level.";
            var l2HowToFix =
                $"Consider making the entity '{entity.Name}' persistable or removing the association to improve performance.";

            var recBuilder = BestPracticeBotRecommendation.CreateBuilder()
                .WithBestPractice(BestPractice)
                .WithShortDescriptionForL1(shortDescription)
                .WithL2Identified(l2Identified)
                .WithL2PotentialImpact(l2PotentialImpact)
                .WithL2HowToFix(l2HowToFix)
                .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForEntity(entity));
            if (associations.Any())
            {
                recBuilder.WithUsageLocations(associations);
            }

            return recBuilder.Build();
        }

        private IDictionary<AssociatedWithKind, HashSet<IAssociation>>
            GetAssociationWithKindsOf(IEntity entity)
        {
            // Associations of kind Other are discarded before grouping, so this dictionary holds
            // only the system kinds.
            var kindMap /* of HashSet is selected to avoid duplication */ = DomainModelUtils
                .GetAssociationsWithKindsOf(entity)
                .Where(p => p.Item2 != AssociatedWithKind.Other)
                .GroupBy(tuple => tuple.Item2, tuple => tuple.Item1)
                .ToDictionary(tuples => tuples.Key, tuples => tuples.ToHashSet());

            // An empty map is replaced by one Other entry with an empty set, so every entity
            // yields at least one record even when nothing matched; the caller filters that
            // placeholder out.
            return kindMap.Count != 0
                ? kindMap
                : new Dictionary<AssociatedWithKind, HashSet<IAssociation>>
                {
                    { AssociatedWithKind.Other , new HashSet<IAssociation>() }
                };
        }

        private IEnumerable<CachedNonPersistedEntityRecommendation> CreateEntityRecommendationsFor(IEntity entity) =>
            GetAssociationWithKindsOf(entity).Select(item => new CachedNonPersistedEntityRecommendation(entity, item.Key, item.Value));

        /// <summary>
        /// Only SystemSession and SystemUser reach this method, because Other is filtered out in
        /// DetectRecommendations. Any other value throws.
        /// </summary>
        private string GetAssociatedWithDescription(AssociatedWithKind associatedWithKind) =>
            associatedWithKind switch
            {
                AssociatedWithKind.SystemSession => "System.Session",
                AssociatedWithKind.SystemUser => "System.User",
                _ => throw new InvalidOperationException($"Unhandled {nameof(AssociatedWithKind)} {associatedWithKind}")
            };

        protected override BestPractice BestPractice { get; } = new(
            BestPracticeCategory.Performance,
            MXP008,
            "Cached non persistable entity",
            BestPracticeBotDocCategoryToUrl.Mxp008,
            BestPracticeBotCodeGroup.Performance);
    }

    /// <summary>
    /// Pairs a non-persistable entity with one association kind and the associations of that kind,
    /// carrying them from grouping to recommendation building.
    /// </summary>
    internal class CachedNonPersistedEntityRecommendation
    {
        public CachedNonPersistedEntityRecommendation(IEntity entity, AssociatedWithKind associatedWith, IEnumerable<IAssociation> associations)
        {
            Entity = entity;
            AssociatedWith = associatedWith;
            Associations = associations;
        }

        public AssociatedWithKind AssociatedWith { get; }
        public IEntity Entity { get; }
        public IEnumerable<IAssociation> Associations { get; }
    }
}
