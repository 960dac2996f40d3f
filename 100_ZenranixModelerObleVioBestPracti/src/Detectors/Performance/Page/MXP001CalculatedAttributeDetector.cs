/*
 * Reports each calculated attribute that a page uses as a performance recommendation, with one
 * recommendation per attribute that lists every place it is used. DetectRecommendations hands the
 * context to CalculatedAttributesIn. That method asks DomainModelUtils for the calculated
 * attributes and their page usages, then passes both to
 * CreateRecommendationsForUsagesOfCalculatedAttributes. There, usages are grouped into builders
 * keyed by the attribute's ID, and each builder is built only after all usages have been
 * processed. The inspection's cancellation flag is checked after the lookup and again before each
 * usage.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using static Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.BestPracticeBotRecommendation;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Page;

[Service]
internal class MXP001CalculatedAttributeDetector : SingleBestPracticeDetectorBase
{
    private const string MXP001 = "MXP001";

    protected override BestPractice BestPractice { get; } =
        new(BestPracticeCategory.Performance,
            MXP001,
            "Calculated Attribute",
            BestPracticeBotDocCategoryToUrl.Mxp001,
            BestPracticeBotCodeGroup.Mx);

    private const string L2HowToFix = "Consider using a stored attribute instead.";

    private static string ShortDescription(string attributeName)
    {
        return $"Using a calculated attribute '{attributeName}'";
    }

    private static string L2Identified(string attributeName)
    {
        return $"MXP001: Calculated attribute '{attributeName}' is used in a page.";
    }

    private static string L2PotentialImpact => "This may affect the time taken to load and display the page.";

    protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context)
    {
        return CalculatedAttributesIn(context);
    }

    private IEnumerable<BestPracticeBotRecommendation> CalculatedAttributesIn(BestPracticeBotContext context)
    {
        // The result carries both the usages and the calculated attributes, and the attributes are
        // needed later to turn an AttributeRef back into an IAttr.
        var calculatedAttributesAndUsages = DomainModelUtils.FindCalculatedAttributesOnPages(context);

        // Cancellation is checked only after the lookup returns, so a cancel during the lookup
        // yields no recommendations at all rather than partial ones.
        if (context.Progress.IsInspectionCancelled)
        {
            return Enumerable.Empty<BestPracticeBotRecommendation>();
        }

        var recommendations = CreateRecommendationsForUsagesOfCalculatedAttributes(
            calculatedAttributesAndUsages.UsagesOfCalculatedAttrs,
            calculatedAttributesAndUsages.CalculatedAttrs,
            context);

        return recommendations;
    }

    private IEnumerable<BestPracticeBotRecommendation> CreateRecommendationsForUsagesOfCalculatedAttributes(
        IEnumerable<Usage> usagesOfCalculatedAttrs,
        IEnumerable<IAttr> calculatedAttrs,
        BestPracticeBotContext context)
    {
        // Each attribute gets at most one builder in this list, matched through CauseLocationId.
        // For example, three usages of attribute A and one of B give two builders: A with three
        // usage locations and B with one.
        var recommendationBuilders = new List<BestPracticeBotRecommendationBuilder>();

        // Null usages are dropped here, as are usages whose origin is not an AttributeRef and
        // whose identifier is not an AttributeIdentifier.
        usagesOfCalculatedAttrs
            .Where(IsUsageOfCalculatedAttribute)
            .ForEach(usage =>
                     {
                         // The return leaves only this usage's lambda. Every later usage also
                         // returns, so the builders collected before cancellation are still built
                         // and returned.
                         if (context.Progress.IsInspectionCancelled)
                         {
                             return;
                         }

                         var origin = usage.Origin;

                         IAttr calculatedAttr;
                         // An AttributeRef origin matches the first case and any other non-null
                         // origin matches the second. A null origin that passed the filter through
                         // its identifier matches neither case and is ignored.
                         switch (origin)
                         {
                             case AttributeRef reference:
                                 // Single needs exactly one calculated attribute with this
                                 // identifier and throws if there is none or more than one.
                                 calculatedAttr = calculatedAttrs.Single(a => a.Identifier == reference.AttributeId);
                                 if (IsRecommendationAdded(recommendationBuilders, calculatedAttr))
                                 {
                                     GetRecommendationWithCauseLocationId(recommendationBuilders, calculatedAttr)
                                         .WithUsageLocation(reference.Container);
                                 }
                                 else
                                 {
                                     recommendationBuilders.Add(
                                         CreateRecommendationBuilderFor(calculatedAttr, reference.Container));
                                 }

                                 return;

                             // The identifier is resolved against the origin object itself. If it
                             // does not resolve to an attribute, the usage adds nothing.
                             case { } iDocumentObject:
                                 if (usage.Identifier is AttributeIdentifier attributeIdentifier)
                                 {
                                     var attribute = attributeIdentifier.Resolve(iDocumentObject);
                                     if (attribute != null)
                                     {
                                         if (IsRecommendationAdded(recommendationBuilders, attribute))
                                         {
                                             GetRecommendationWithCauseLocationId(recommendationBuilders, attribute)
                                                 .WithUsageLocation(iDocumentObject);
                                         }
                                         else
                                         {
                                             recommendationBuilders.Add(
                                                 CreateRecommendationBuilderFor(attribute, iDocumentObject));
                                         }
                                     }
                                 }

                                 break;
                         }
                     });

        var recommendations = new List<BestPracticeBotRecommendation>();
        // Building waits until every usage has been grouped, so each recommendation carries all of
        // its usage locations.
        recommendationBuilders.ForEach(builder => recommendations.Add(builder.Build()));

        return recommendations;
    }

    private BestPracticeBotRecommendationBuilder? GetRecommendationWithCauseLocationId(
        IEnumerable<BestPracticeBotRecommendationBuilder> recommendations,
        IStorageObject attribute)
    {
        // Callers use this only after IsRecommendationAdded returned true, so Single finds exactly
        // one builder.
        return recommendations.Single(x => x.CauseLocationId == attribute.ID);
    }

    private bool IsRecommendationAdded(
        IEnumerable<BestPracticeBotRecommendationBuilder> recommendations,
        IStorageObject attribute)
    {
        // Builders are added only when none exists for the attribute, so the count is always 0 or
        // 1 and this acts as an existence check.
        return recommendations.Count(x => x.CauseLocationId == attribute.ID) == 1;
    }

    private bool IsUsageOfCalculatedAttribute(Usage usage)
    {
        return usage is not null && (usage.Origin is AttributeRef || usage.Identifier is AttributeIdentifier);
    }

    private BestPracticeBotRecommendationBuilder CreateRecommendationBuilderFor(IAttr attribute, IDocumentObject container)
    {
        var fullName = attribute.FullName;

        var recommendationBuilder = CreateBuilder()
                                    .WithBestPractice(BestPractice)
                                    .WithShortDescriptionForL1(ShortDescription(fullName))
                                    .WithL2Identified(L2Identified(fullName))
                                    .WithL2PotentialImpact(L2PotentialImpact)
                                    .WithL2HowToFix(L2HowToFix);

        // IsRecommendationAdded and GetRecommendationWithCauseLocationId match builders by
        // comparing CauseLocationId with the attribute's ID, so grouping depends on this cause
        // location.
        recommendationBuilder.WithCauseLocation(RecommendationAnalyticsCauseLocation.ForAttribute(attribute));

        // A null container still yields a recommendation, but it has no usage location from this
        // call.
        if (container is not null)
        {
            recommendationBuilder.WithUsageLocation(container);
        }

        return recommendationBuilder;
    }
}
