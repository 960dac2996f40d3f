/*
 * Finds XPath constraints for which XPathEvaluator.ArePartsOptimallyOrdered returns a result, in
 * two places: database retrieve actions in the microflows of every module, and the access rules of
 * every entity. Each constraint first gets a complexity score, and only constraints scoring 4 or
 * less reach the evaluator. Each returned result becomes a recommendation carrying its score,
 * explanations and fix text. For access rules, the microflow retrieves and the page widgets that
 * use the entity are attached as usage locations. Findings are merged, highest score first, and
 * the inspection's cancellation flag stops further collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils.XPathEvaluation;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Global
{
    using Microflow = Zenranix.Modeler.Microflows.Microflow;
    /// <summary>
    /// Registered as a service; the base class supplies the detection flow and calls
    /// DetectRecommendations with the shared context.
    /// </summary>
    [Service]
    internal class MXP015XPathPartsOrderingDetector : SingleBestPracticeDetectorBase
    {
        /// <summary>
        /// Metadata attached to every recommendation built below, grouped under the domain model
        /// code group.
        /// </summary>
        protected override BestPractice BestPractice { get; } = new BestPractice(
            BestPracticeCategory.Performance,
            MXP015,
            "Elements in an XPath constraint are not optimally ordered",
            BestPracticeBotDocCategoryToUrl.Mxp015,
            BestPracticeBotCodeGroup.DomainModel
        );
        /// <summary>
        /// Retrieve-action findings come before access-rule findings in the union, and
        /// OrderByDescending is a stable sort. So among equal scores, retrieve actions stay ahead
        /// of access rules; scores themselves come only from the evaluator.
        /// </summary>
        protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context)
            => DetectRecommendationsInRetrieveActions(context)
                .Union(DetectRecommendationsInEntities(context))
                .OrderByDescending(i => i.score)
                .Select(i => i.recommendation);

        /// <summary>
        /// Builds one recommendation per (entity, access rule) pair, adding usage locations when
        /// the entity is used anywhere.
        /// </summary>
        private IEnumerable<(BestPracticeBotRecommendation recommendation, int score)> DetectRecommendationsInEntities(BestPracticeBotContext context)
        {
            // Already materialised by ToList, so the two enumerations below do not evaluate the
            // rules twice.
            IEnumerable<(IEntity entity, AccessRule rule, XPathEvaluationResult evaluationResults)> complexRules = GetEntitiesWithComplexAccessRules(context);
            // Keyed by identifier so usage lookups can match Usage.Identifier; Distinct collapses
            // entities that have several flagged rules.
            Dictionary<EntityIdentifier, IEntity> entitiesWithComplexAccessRules = complexRules
                .Select(eAndC => eAndC.entity)
                .Distinct()
                .ToDictionary(eAndC => eAndC.Identifier, eAndC => eAndC);
            // Only entities that have flagged rules are looked up, which keeps the usage scan
            // narrow.
            Dictionary<EntityIdentifier, List<IDocumentObject>> entityUsages = GetAllEntityUsages(context, entitiesWithComplexAccessRules);
            return complexRules.Select(entityAndResult =>
            {
                (IEntity entity, AccessRule rule, XPathEvaluationResult evaluation) = entityAndResult;
                // The builder is reassigned below because usage locations are optional.
                BestPracticeBotRecommendation.BestPracticeBotRecommendationBuilder builder = BestPracticeBotRecommendation.CreateBuilder()
                    .WithBestPractice(this.BestPractice)
                    .WithShortDescriptionForL1(ShortDescription(entity, evaluation.Context.xPath))
                    .WithL2Identified(L2Identified)
                    .WithL2PotentialImpact(L2PotentialImpact(evaluation.Context.xPath, evaluation.Explanations))
                    .WithL2HowToFix(evaluation.HowToFix)
                    .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForAccessRule(rule));
                // Entities with no retrieve or page usage get no usage locations rather than an
                // empty list.
                if (entityUsages.ContainsKey(entity.Identifier))
                    builder = builder.WithUsageLocations(entityUsages[entity.Identifier]);

                // The score travels alongside the recommendation so DetectRecommendations can sort
                // before discarding it.
                return (builder.Build(), score: evaluation.Score);
            });
        }

        /// <summary>
        /// Same shape as the access-rule path, but the cause location is the microflow activity and
        /// no usages are attached.
        /// </summary>
        private IEnumerable<(BestPracticeBotRecommendation recommendation, int score)> DetectRecommendationsInRetrieveActions(BestPracticeBotContext context)
        {
            IEnumerable<(ActionActivity activity, XPathConstraint xPath, XPathEvaluationResult evaluationResult)> complexXPathResults = GetRetrieveActionsWithComplexXPath(context);

            return complexXPathResults.Select(tuple =>
            {
                (ActionActivity actionActivity, XPathConstraint xPath, XPathEvaluationResult evaluation) = tuple;
                BestPracticeBotRecommendation recommendation = BestPracticeBotRecommendation.CreateBuilder()
                    .WithBestPractice(this.BestPractice)
                    .WithShortDescriptionForL1(ShortDescription(actionActivity, xPath))
                    .WithL2Identified(L2Identified)
                    .WithL2PotentialImpact(L2PotentialImpact(xPath, evaluation.Explanations))
                    .WithL2HowToFix(evaluation.HowToFix)
                    .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForMicroflowObject(actionActivity))
                    .Build();
                return (recommendation, score: evaluation.Score);
            });
        }

        /// <summary>
        /// Maps each flagged entity to the objects that use it. For example, an entity retrieved in
        /// two microflows and shown in one data grid maps to three origins.
        /// </summary>
        private static Dictionary<EntityIdentifier, List<IDocumentObject>> GetAllEntityUsages(BestPracticeBotContext context, Dictionary<EntityIdentifier, IEntity> entities)
        {
            // Fetched once and filtered twice, for microflows and for pages.
            ReadOnlyList<Usage> allUsages = context.Usages.GetAllUsages();
            IEnumerable<Usage> microflowUsages = GetMicroflowUsages(entities, allUsages);
            IEnumerable<Usage> pageUsages = GetPageUsages(entities, allUsages);
            // Both filters already require an EntityIdentifier, so the cast never yields null
            // here.
            return microflowUsages
                .Union(pageUsages)
                .Select(usage => (identifier: usage.Identifier as EntityIdentifier, usage.Origin))
                .GroupBy(tuple => tuple.identifier, tuple => tuple.Origin)
                .ToDictionary(actions => actions.Key, actions => actions.ToList());
        }

        /// <summary>
        /// Keeps database retrieves of flagged entities, skipping those whose container two levels
        /// up is disabled.
        /// </summary>
        private static IEnumerable<Usage> GetMicroflowUsages(Dictionary<EntityIdentifier, IEntity> entities, IEnumerable<Usage> allUsages) => allUsages
            .Where(usage =>
                usage.Origin is DatabaseRetrieveSource source
                && !source.Container.Container.IsDisabled()
                && usage.Identifier is EntityIdentifier ei
                && entities.ContainsKey(ei));

        /// <summary>
        /// Keeps usages on pages that reference a flagged entity from within a list view, data view
        /// or data grid, as judged by CheckContainerType.
        /// </summary>
        private static IEnumerable<Usage> GetPageUsages(Dictionary<EntityIdentifier, IEntity> entities, IEnumerable<Usage> allUsages)
        {
            IEnumerable<Usage> pagesUsages = allUsages.Where(u => u.Document is Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page && u.Identifier is EntityIdentifier ei && entities.ContainsKey(ei));
            HashSet<Type> possibleTypes = new []
                {
                    typeof(ListView),
                    typeof(DataView),
                    typeof(DataGrid),
                }.ToSet();
            return pagesUsages.Where(u => DomainModelUtils.CheckContainerType(u.Origin, possibleTypes));
        }

        /// <summary>
        /// Pairs the evaluated constraint with its result so callers keep both; None when the
        /// constraint was null, too complex or not reported.
        /// </summary>
        private static Option<(XPathConstraint xPathConstraint, XPathEvaluationResult evaluation)> GetComplexXPathConstraint(
            XPathConstraint xPathConstraint, IProject project)
        {
            Option<XPathEvaluationResult> resultOption = EvaluateComplexity(new XPathEvaluatorContext(xPathConstraint, project));
            if (!resultOption.HasValue)
                return Option.None;
            return Option.Some((xPathConstraint, resultOption.Value));
        }

        /// <summary>
        /// Walks every microflow of every module and flattens the flagged retrieves.
        /// </summary>
        private IEnumerable<(ActionActivity activity, XPathConstraint xPathConstraint, XPathEvaluationResult evaluationResult)> GetRetrieveActionsWithComplexXPath(
            BestPracticeBotContext context) => context.ModuleProvider.GetModules()
            .SelectMany(m => m.GetDocuments<Microflow>(false)
                .SelectMany(mf => SelectRetrieveActions(mf, context)));

        private static IEnumerable<(ActionActivity, XPathConstraint, XPathEvaluationResult)> SelectRetrieveActions(Microflow microflow, BestPracticeBotContext context)
        {
            // Lazy. Cancellation is rechecked per activity, and only enabled retrieve actions that
            // read from the database with a non-null XPath constraint pass.
            IEnumerable<(ActionActivity activity, DatabaseRetrieveSource dbSource)> databaseRetrieves = microflow
                .GetAll<ActionActivity>()
                .Where(
                    l =>
                        !context.Progress.IsInspectionCancelled &&
                        l.Action is RetrieveAction a &&
                        !a.Container.IsDisabled() &&
                        a.RetrieveSource is DatabaseRetrieveSource {XPathConstraint: not null})
                .Select(x => (x, (x.Action as RetrieveAction)?.RetrieveSource as DatabaseRetrieveSource));

            // Filled eagerly so evaluation happens here, once, and stops at the first cancelled
            // check.
            List<(ActionActivity, Option<(XPathConstraint, XPathEvaluationResult)>)> complexResults = new List<(ActionActivity, Option<(XPathConstraint, XPathEvaluationResult)>)>();
            databaseRetrieves
                .ForEach(retrieve =>
                {
                    // After cancellation, remaining retrieves are skipped, but results gathered so
                    // far are still returned.
                    if (context.Progress.IsInspectionCancelled)
                        return;
                    // The filter above guarantees dbSource and its constraint are non-null.
                    var tuple = (retrieve.activity, GetComplexXPathConstraint(retrieve.dbSource?.XPathConstraint, context.Project));
                    complexResults.Add(tuple);
                });
            // Drops activities whose constraint produced no result and flattens the nested option
            // into a triple.
            return complexResults
                .Where(y => y.Item2.HasValue)
                .Select(z => (z.Item1, z.Item2.Value.Item1, z.Item2.Value.Item2));
        }

        /// <summary>
        /// The constraint text is shortened to at most 40 characters for the panel.
        /// </summary>
        private static string ShortDescription(IEntity entity, XPathConstraint xPathConstraint) => $"Entity '{entity.Name}' has an XPath constraint where the order of elements can be optimized: '{XPathUtils.ToShortString(xPathConstraint, XPATH_MAX_DISPLAY_LENGTH_IN_PANEL)}'";
        private static string ShortDescription(ActionActivity actionActivity, XPathConstraint xPath) => $"Action '{actionActivity.Caption}' has an XPath constraint where the order of elements can be optimized: '{XPathUtils.ToShortString(xPath, XPATH_MAX_DISPLAY_LENGTH_IN_PANEL)}'";

        private static string L2Identified => $"{MXP015}: Elements in an XPath constraint are not optimally ordered";

        /// <summary>
        /// Each explanation becomes its own bullet line. For example, explanations {a, b} give
        /// "Details:\n - a\n - b". HashSet enumeration order is not defined, so bullet order may
        /// vary.
        /// </summary>
        private static string L2PotentialImpact(XPathConstraint xPathConstraint, HashSet<string> explanations) =>
            $"The XPath constraint '{XPathUtils.ToShortString(xPathConstraint, XPATH_MAX_DISPLAY_LENGTH_IN_POPUP)}' has elements which are not optimally ordered. \nDetails:\n{string.Join("\n", explanations.Select(e => $" - {e}"))}";

        /// <summary>
        /// Cancellation only stops adding entities. Rule evaluation is lazy and runs in the final
        /// ToList for every entity already collected.
        /// </summary>
        private IEnumerable<(IEntity entity, AccessRule rule, XPathEvaluationResult evaluationResults)> GetEntitiesWithComplexAccessRules(BestPracticeBotContext context)
        {
            IEnumerable<IEntity> entities = context.ModuleProvider.GetModules().SelectMany(m => m.DomainModel.Entities);

            List<(IEntity, IEnumerable<(AccessRule, XPathEvaluationResult)>)> entitiesAndComplexRules = new List<(IEntity, IEnumerable<(AccessRule, XPathEvaluationResult)>)>();
            entities.ForEach(e =>
            {
                if (context.Progress.IsInspectionCancelled)
                    return;
                var tuple = (e, EvaluateRulesOfEntity(e, context.Project));
                entitiesAndComplexRules.Add(tuple);
            });
            // ToDictionary requires each entity's GetEntity() key to be distinct; the result is
            // flattened to one triple per flagged rule.
            return entitiesAndComplexRules
                .ToDictionary(e => e.Item1.GetEntity(), e2 => e2.Item2)
                .SelectMany(
                    kvp =>
                        kvp.Value.Select(tuple => (kvp.Key, tuple.Item1, tuple.Item2))
                )
                .ToList();
        }

        /// <summary>
        /// Rules without an XPath constraint are ignored, and a rule is kept only when evaluation
        /// returns a result.
        /// </summary>
        private IEnumerable<(AccessRule, XPathEvaluationResult)> EvaluateRulesOfEntity(IEntity entity, IProject project) =>
            entity.AccessRules
                .Where(r => r.XPathConstraint != null)
                .Select(
                    r =>
                    {
                        Option<XPathEvaluationResult> xPathResult = EvaluateComplexity(new XPathEvaluatorContext(r.XPathConstraint, project));
                        return (r, xPathResult);
                    }
                ).Where(r => r.xPathResult.HasValue)
                .Select(r => (r.r, r.xPathResult.Value));

        /// <summary>
        /// Null constraints and those above the threshold short-circuit to None without calling the
        /// evaluator.
        /// </summary>
        private static Option<XPathEvaluationResult> EvaluateComplexity(XPathEvaluatorContext context) =>
            context.xPath == null || IsTooComplex(context)
                ? Option.None
                : XPathEvaluator.ArePartsOptimallyOrdered(context);

        /// <summary>
        /// For example, a complexity of 5 exceeds the threshold of 4 and is skipped, while 4 is
        /// still evaluated.
        /// </summary>
        private static bool IsTooComplex(XPathEvaluatorContext context)
        {
            int complexity = XPathComplexityCalculator.CalculateComplexity(context);
            return complexity > COMPLEXITY_THRESHOLD;
        }

        /// <summary>
        /// Rule code shown in the identified text and passed to the BestPractice metadata.
        /// </summary>
        private const string MXP015 = "MXP015";
        private const int XPATH_MAX_DISPLAY_LENGTH_IN_PANEL = 40;
        private const int XPATH_MAX_DISPLAY_LENGTH_IN_POPUP = 50;
        /// <summary>
        /// Complexity scores above this value are not checked for ordering at all.
        /// </summary>
        private const int COMPLEXITY_THRESHOLD = 4;
    }
}
