/*
 * Flags non-persistable entities in user modules that have associations to System.Session or
 * System.User. For each such entity it gets the kinds of its associations and creates one
 * CachedNonPersistedEntityProblem per distinct kind. When no kind applies, it creates a single
 * placeholder problem of kind Other. DetectProblems drops the placeholders and turns the remaining
 * problems into recommendations whose text names the system entity. An entity associated with both
 * system entities therefore yields two recommendations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.PerformanceBot.Detectors.Utils;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow
{
    [Service]
    public class MXP008CachedNonPersistedEntityDetector : IStaticCodeAnalysisDetector
    {
        private const string MXP008 = "MXP008";

        public string Code => MXP008;
        public string CodeDescription => "Cached non persistable entity";

        public string DocumentationUrl => PerformanceBotDocCategoryToUrl.Mxp008;
        public PerformanceBotCodeGroup CodeGroup => PerformanceBotCodeGroup.Microflow;

        public IEnumerable<PerformanceBotRecommendation> DetectProblems(StaticCodeAnalysisContext context)
        {
            // Only modules in the User category are scanned. Removing Other here keeps
            // GetAssociatedWithDescription from being reached with a kind it would throw on.
            return context.Project.GetModules(Projects.ModuleCategory.User)
                .SelectMany(m => m.DomainModel.Entities.Where(e => !e.Persistable)
                                  .SelectMany(CreateEntityProblemsFor))
                .Where(p => p.AssociatedWith != AssociatedWithKind.Other)
                .Select(p => CreateAssistProblemFrom(p.Entity, p.AssociatedWith));
        }

        private PerformanceBotRecommendation CreateAssistProblemFrom(IEntity entity, AssociatedWithKind associatedWith)
        {
            string associatedWithDescription = GetAssociatedWithDescription(associatedWith);

            // One string serves both as the L1 short description and as the L2 identified text.
            string identified = $"MXP008: Non-persistable entity '{entity.Name}' is associated with the persistable entity '{associatedWithDescription}'";
            string potentialImpact = "This may result in additional and unnecessary memory usage on the application level.";
            string howToFix = $"Consider making the entity '{entity.Name}' persistable or removing the association to improve performance.";

            return PerformanceBotRecommendation.CreateBuilder()
                .WithCode(Code)
                .WithShortDescriptionForL1(identified)
                .WithL2Identified(identified)
                .WithL2PotentialImpact(potentialImpact)
                .WithL2HowToFix(howToFix)
                .WithDocumentationUrl(DocumentationUrl)
                .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForEntity(entity))
                .Build();
        }

        private IEnumerable<AssociatedWithKind> GetAssociatedWithKindsOf(IEntity entity)
        {
            // Item2 of each pair is the kind. Other is removed and duplicates collapse, so several
            // associations to System.User give one problem.
            var associatedWithKinds = DomainModelUtils.GetAssociationsWithKindsOf(entity)
                                                              .Select(p => p.Item2)
                                                              .Where(k => k != AssociatedWithKind.Other)
                                                              .ToSet();
            
            // An empty set is replaced with a single Other. The entity still yields a problem, but
            // DetectProblems filters it out, so the entity gets no recommendation.
            if (associatedWithKinds.Count == 0)
            {
                return new[] { AssociatedWithKind.Other };
            }

            return associatedWithKinds;
        }

        /// <summary>
        /// Creates one problem per kind returned, always at least one.
        /// </summary>
        private IEnumerable<CachedNonPersistedEntityProblem> CreateEntityProblemsFor(IEntity entity)
        {
            return GetAssociatedWithKindsOf(entity)
                .Select(kind => new CachedNonPersistedEntityProblem(entity, kind));
        }

        private string GetAssociatedWithDescription(AssociatedWithKind associatedWithKind)
        {
            switch (associatedWithKind)
            {
                case AssociatedWithKind.SystemSession:
                    return "System.Session";
                case AssociatedWithKind.SystemUser:
                    return "System.User";
                default:
                    // Only SystemSession and SystemUser have a name. Any other value throws
                    // InvalidOperationException, which is why Other must be removed before this
                    // call.
                    throw new InvalidOperationException($"Unhandled AssociatedWithKind {associatedWithKind}");
            }
        }
    }

    /// <summary>
    /// Immutable pair of an entity and one associated kind, passed from the problem search to
    /// recommendation building.
    /// </summary>
    internal class CachedNonPersistedEntityProblem
    {
        public CachedNonPersistedEntityProblem(IEntity entity, AssociatedWithKind associatedWith)
        {
            Entity = entity;
            AssociatedWith = associatedWith;
        }

        public AssociatedWithKind AssociatedWith { get; }
        public IEntity Entity { get; }
    }
}
