/*
 * Reports attributes that lack an index, have a type suitable for indexing and are used to sort a
 * data grid. The flow first collects the qualifying attributes and the identifiers they carry. It
 * then filters all usages in one pass down to those whose origin sits in a GridSortItem. Next it
 * pairs each attribute with its sorting usages. Finally it builds one recommendation per
 * attribute, with a fixer, a note and one usage location per sort item. Cancellation is checked
 * while filtering the attributes, before each identifier and before each recommendation.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using static Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.BestPracticeBotRecommendation;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Page;

[Service]
internal class MXP003NonIndexedAttributeUsedInSortingDetector
    : SingleBestPracticeDetectorBase
{
    private const string MXP003 = "MXP003";

    protected override BestPractice BestPractice { get; } =
        new(BestPracticeCategory.Performance,
            MXP003,
            "Index missing in sorting a data grid",
            BestPracticeBotDocCategoryToUrl.Mxp003,
            BestPracticeBotCodeGroup.Mx);

    private static string ShortDescription(string attributeName)
    {
        return $"Non-indexed attribute '{attributeName}' is used in sorting";
    }

    private static string L2Identified(string attributeName)
    {
        return $"MXP003: Non-indexed attribute '{attributeName}' is used in a Sort bar.";
    }

    private static string L2PotentialImpact => "This may affect the time taken to load and display the page.";

    private static string L2HowToFix(string attributeName)
    {
        return $"Consider adding an index to the attribute '{attributeName}' or remove it from the Sort bar.";
    }

    /// <summary>
    /// The same note is attached to every recommendation this detector creates.
    /// </summary>
    private static string Note => "Note: only apply if your use case meets the one " +
                                  "described in the documentation.";

    protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(BestPracticeBotContext context)
    {
        return FindNonIndexedAttributesUsedInSorting(context);
    }

    private IEnumerable<BestPracticeBotRecommendation> FindNonIndexedAttributesUsedInSorting(BestPracticeBotContext context)
    {
        // Once cancellation is flagged, the Where clause drops every remaining attribute. The
        // query runs only when ToList is called.
        var nonIndexedAttributes = DomainModelUtils
                                   .FindNonIndexedAttributes(context.ModuleProvider)
                                   .Where(a => !context.Progress.IsInspectionCancelled &&
                                               DomainModelUtils.HasAttributeTypeSuitableForIndexing(a.Type))
                                   .ToList();

        // A cancel during the attribute scan returns nothing instead of a partial result.
        if (context.Progress.IsInspectionCancelled)
        {
            return Enumerable.Empty<BestPracticeBotRecommendation>();
        }

        // The set is used both to filter usages and to drive the loop below, so attributes that
        // share an identifier are visited once.
        var nonIndexedAttributesIds = nonIndexedAttributes.Select(a => a.Identifier).ToSet();
        // The list is materialised once, so the per-attribute queries below, and their later
        // enumeration, rescan this list instead of all usages.
        var usagesOfAllModules = context.Usages.GetAllUsages().Where(u => u.Origin.GetUntypedContainer() is GridSortItem && nonIndexedAttributesIds.Contains(u.Identifier)).ToList();

        var nonIndexedAttributesAndUsages = new List<(IAttr, IEnumerable<Usage>)>();

        foreach (var nonIndexed in nonIndexedAttributesIds)
        {
            if (context.Progress.IsInspectionCancelled)
            {
                return Enumerable.Empty<BestPracticeBotRecommendation>();
            }

            // This query is deferred. It is evaluated by Any below and again when the
            // recommendation loop walks its usages.
            var usagesOfAttributeInSortings = usagesOfAllModules.Where(u => nonIndexed == u.Identifier as Identifier);

            // Attributes that no sort item uses are left out, so they produce no recommendation.
            if (usagesOfAttributeInSortings.Any())
            {
                // Single expects exactly one qualifying attribute per identifier and throws
                // otherwise.
                var nonIndexedAttribute = nonIndexedAttributes.Single(a => a.Identifier == nonIndexed);
                nonIndexedAttributesAndUsages.Add((nonIndexedAttribute, usagesOfAttributeInSortings));
            }
        }

        return CreateRecommendationsForNonIndexAttributesInSorting(nonIndexedAttributesAndUsages, context);
    }

    private IEnumerable<BestPracticeBotRecommendation> CreateRecommendationsForNonIndexAttributesInSorting(
        IEnumerable<(IAttr, IEnumerable<Usage>)> nonIndexedAttributesUsedInSorting,
        BestPracticeBotContext context)
    {
        var recommendations = new List<BestPracticeBotRecommendation>();
        // One recommendation is made per attribute. If cancelled midway, the remaining pairs are
        // skipped but those already built are returned.
        nonIndexedAttributesUsedInSorting.ForEach(nonIndexed =>
                                                  {
                                                      if (context.Progress.IsInspectionCancelled)
                                                      {
                                                          return;
                                                      }

                                                      var fullName = nonIndexed.Item1.FullName;

                                                      var builder =
                                                          CreateBuilder()
                                                              .WithBestPractice(BestPractice)
                                                              .WithShortDescriptionForL1(
                                                                  ShortDescription(fullName))
                                                              .WithL2Identified(L2Identified(fullName))
                                                              .WithL2HowToFix(L2HowToFix(fullName))
                                                              .WithL2PotentialImpact(L2PotentialImpact)
                                                              .WithFixer(
                                                                  new MXP003007016NonIndexedAttributeFixer())
                                                              .WithCauseLocation(RecommendationAnalyticsCauseLocation
                                                                  .ForAttribute(nonIndexed.Item1))
                                                              .WithNote(Note);

                                                      // Each sorting usage adds its GridSortItem as a
                                                      // usage location. For example, an attribute sorted
                                                      // on in two grids' sort bars gets one recommendation
                                                      // with two usage locations.
                                                      foreach (var usage in nonIndexed.Item2)
                                                      {
                                                          builder.WithUsageLocation(usage.Origin.GetUntypedContainer());
                                                      }

                                                      recommendations.Add(builder.Build());
                                                  });
        return recommendations;
    }
}
