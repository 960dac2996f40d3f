/*
 * Flags entities whose generalization chain is more than two levels deep, and reports each one as
 * a performance recommendation. DetectRecommendations asks GetEntityWithUsage for the flagged
 * entities, which it finds by scanning every module's domain model. It then gathers where those
 * entities are retrieved: database retrieve sources in microflows whose enclosing container is not
 * disabled, and page usages that pass a container check against list views, data views and data
 * grids. Usages are grouped by entity identifier and attached to an entity's recommendation only
 * when it has any. The inspection's cancellation flag is checked during the scan, and an empty
 * result is returned once it is set.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections; // KeyValuePair deconstruction on net48
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.DomainModel;

/// <summary>
/// MXP009: Excessive inheritance detection detector.
/// Identifies entities with more than two levels of inheritance.
/// </summary>
[Service]
internal class MXP009ExcessiveInheritanceDetector : SingleBestPracticeDetectorBase
{
    /// <summary>
    /// The comparison is strict, so a chain of exactly two generalizations passes and only three or
    /// more is flagged.
    /// </summary>
    private const int MAX_INHERITANCE_THRESHOLD = 2;
    private const string MXP009 = "MXP009";

    private static string L2Identified => $"{MXP009}: Avoid using too many levels of inheritance";
    private static string ShortDescription => "Avoid using too many levels of inheritance";

    private static string L2PotentialImpact =>
        "Do not use more than two levels of inheritance or overuse specializations on entities " +
        "especially if you are using XPath for an entity access. " +
        "This will result in complex queries being added to security rules and will lead to slow queries " +
        "on a large dataset.";

    private static string L2HowToFix =>
        "Consider the following alternatives:\r\n" +
        "- Combine attributes in one entity and add an enumeration instead of setting the generalization\r\n" +
        "- Create entities with a one-to-one association instead of setting the generalization\r\n" +
        "- Create a non-persistable entity that inherits from the outcome of your business logic";

    protected override BestPractice BestPractice { get; } = new(
        BestPracticeCategory.Performance,
        MXP009,
        "Avoid using too many levels of inheritance",
        BestPracticeBotDocCategoryToUrl.Mxp009,
        BestPracticeBotCodeGroup.Model
    );

    /// <summary>
    /// Retrieves all entities with excessive inheritance together with their usages.
    /// </summary>
    private static IDictionary<IEntity, List<IDocumentObject>> GetEntityWithUsage(BestPracticeBotContext context)
    {
        // Because cancellation is tested inside the filter, every entity after the flag is set is
        // dropped. ToDictionary throws if two flagged entities share an identifier.
        var entityDictionary = context.ModuleProvider.GetModules()
            .SelectMany(m =>
                m.DomainModel.Entities
                    .Where(e => !context.Progress.IsInspectionCancelled && HasExcessiveInheritance(e)))
            .ToDictionary(entity => entity.Identifier, entity => entity);

        // A cancelled scan leaves only a partial set, so it is discarded instead of being
        // reported.
        if (context.Progress.IsInspectionCancelled)
        {
            return new Dictionary<IEntity, List<IDocumentObject>>();
        }

        var allUsages = GetAllUsages(context, entityDictionary);

        // A flagged entity with no matching usage maps to an empty list, so it still produces a
        // recommendation.
        return entityDictionary.ToDictionary(
            entity => entity.Value,
            entity => allUsages.ContainsKey(entity.Key)
                ? allUsages[entity.Key]
                : []);
    }

    private static Dictionary<EntityIdentifier, List<IDocumentObject>> GetAllUsages(BestPracticeBotContext context,
        Dictionary<EntityIdentifier, IEntity> entities)
    {
        var allUsages = context.Usages.GetAllUsages();

        var microflowUsages = GetMicroflowUsages(context, entities, allUsages);
        // Materializing the microflow usages into a list lets the page usages be appended to the
        // same collection.
        var usages = microflowUsages.ToList();

        usages.AddRange(GetPageUsages(context, entities, allUsages));

        // Grouping by entity identifier merges each entity's microflow and page origins into one
        // list, with microflow origins first because they were added first.
        return usages
            .Select(usage => (entityId: usage.Identifier as EntityIdentifier, usage.Origin))
            .GroupBy(tuple => tuple.entityId, tuple => tuple.Origin)
            .ToDictionary(actions => actions.Key,
                actions => actions.ToList());
    }

    private static IEnumerable<Usage> GetMicroflowUsages(BestPracticeBotContext context,
        Dictionary<EntityIdentifier, IEntity> entities, IEnumerable<Usage> allUsages)
    {
        // Container.Container is two levels above the retrieve source; a retrieve under a disabled
        // one is ignored.
        return allUsages.Where(usage =>
            usage.Origin is DatabaseRetrieveSource retrieveAction &&
            !retrieveAction.Container.Container.IsDisabled() &&
            usage.Identifier is EntityIdentifier entityIdentifier &&
            entities.ContainsKey(entityIdentifier)
        );
    }

    private static IEnumerable<Usage> GetPageUsages(BestPracticeBotContext context,
        Dictionary<EntityIdentifier, IEntity> entities, IEnumerable<Usage> allUsages)
    {
        // Unlike the ContainsKey lookup used for microflows, this membership test scans every
        // dictionary key for each page usage.
        var pageUsages = allUsages.Where(u =>
            u.Document is Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page &&
            entities.Select(e => e.Key).Contains(u.Identifier)
        );

        var possibleTypes = new[]
                {
                    typeof(ListView),
                    typeof(DataView),
                    typeof(DataGrid)
                }
                .ToSet()
            ;

        // Only page usages whose origin passes CheckContainerType against these three widget types
        // are kept.
        return pageUsages.Where(u => DomainModelUtils.CheckContainerType(u.Origin, possibleTypes));
    }

    /// <summary>
    /// Creates a recommendation for each entity with excessive inheritance, including its usages.
    /// </summary>
    protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(
        BestPracticeBotContext context)
    {
        return GetEntityWithUsage(context)
            .Select(pair =>
                {
                    // This tuple deconstruction of a KeyValuePair relies on the extension from the
                    // Collections namespace imported for net48.
                    var (entity, usages) = pair;
                    var causeLocation = Interfaces.Analytics.RecommendationAnalyticsCauseLocation.ForEntity(entity);
                    var builder = BestPracticeBotRecommendation.CreateBuilder()
                        .WithBestPractice(BestPractice)
                        .WithShortDescriptionForL1(ShortDescription)
                        .WithL2Identified(L2Identified)
                        .WithL2PotentialImpact(L2PotentialImpact)
                        .WithL2HowToFix(L2HowToFix)
                        .WithCauseLocation(causeLocation);

                    // Usage locations are set on the builder only when the entity has at least one
                    // usage.
                    if (usages.Count > 0)
                    {
                        builder.WithUsageLocations(usages);
                    }

                    return builder.Build();
                }
            );
    }

    /// <summary>
    /// Counts generalization hops by walking up to the root. For example, in a chain A → B → C → D,
    /// A counts 3 and is flagged because 3 is greater than 2, while B counts 2 and is not flagged.
    /// </summary>
    private static bool HasExcessiveInheritance(IEntity entity)
    {
        var inheritanceLevel = 0;
        var currentEntity = entity;

        while (currentEntity.HasGeneralization)
        {
            currentEntity = currentEntity.Generalization;
            inheritanceLevel++;
        }

        return inheritanceLevel > MAX_INHERITANCE_THRESHOLD;
    }
}
