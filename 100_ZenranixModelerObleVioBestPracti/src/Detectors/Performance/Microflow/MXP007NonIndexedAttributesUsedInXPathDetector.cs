/*
 * Reports each non-indexed attribute whose type suits indexing and that is used in the XPath of an
 * enabled database retrieve, giving one recommendation per attribute. DetectRecommendations passes
 * the context to FindNonIndexedAttributesUsedInXPath. That method collects the candidate
 * attributes, narrows all usages to database retrieves of those attributes, and pairs each
 * attribute with its usages. CreateRecommendationsForNonIndexAttributesInXPath then builds the
 * recommendation text, attaches the fixer and adds each distinct retrieve action as a usage
 * location. Cancellation is checked at every stage, so a cancelled inspection gives an empty or
 * partial result instead of an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils;
using Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Performance.Microflow;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Fixers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Performance.Microflow
{
#pragma warning disable CS0618 // Type or member is obsolete
    [Service]
#pragma warning restore CS0618 // Type or member is obsolete
    internal class MXP007NonIndexedAttributesUsedInXPathDetector : SingleBestPracticeDetectorBase
    {
        private const string MXP007 = "MXP007";

        private const string L2PotentialImpact = "This may affect the time taken to retrieve objects from a database.";

        private string ShortDescription(string attributeName)
        {
            return $"Non-indexed attribute '{attributeName}' is used in an XPath expression";
        }

        private string L2Identified(string attributeName)
        {
            return $"MXP007: Non-indexed attribute '{attributeName}' is used in an XPath expression.";
        }

        private string L2HowToFix(string attributeName)
        {
            return $"Consider adding an index to the attribute '{attributeName}' to improve performance.";
        }

        private static string Note => "Note: only apply if your use case meets the one described in the " +
                                      "documentation.";

        protected override IEnumerable<BestPracticeBotRecommendation> DetectRecommendations(
            BestPracticeBotContext context)
        {
            return FindNonIndexedAttributesUsedInXPath(context);
        }

        private IEnumerable<BestPracticeBotRecommendation>
            FindNonIndexedAttributesUsedInXPath(BestPracticeBotContext context)
        {
            // Once the inspection is cancelled, this filter rejects every remaining attribute.
            // Attributes whose type is not suitable for indexing are never reported.
            var nonIndexedAttributes = DomainModelUtils.FindNonIndexedAttributes(context.ModuleProvider)
                .Where(a => !context.Progress.IsInspectionCancelled && DomainModelUtils.HasAttributeTypeSuitableForIndexing(a.Type))
                .ToList();

            // The identifiers go into a set so the loop below visits each one once and the usage
            // filter can test membership cheaply.
            var nonIndexedAttributesIds = nonIndexedAttributes.Select(a => a.Identifier).ToSet();

            // Keeps only usages that come from a database retrieve, whose enclosing object (the
            // container of the retrieve action) is not disabled, and that point at a candidate
            // attribute. The result is built into a list once, so the per-attribute filtering
            // below does not rescan every usage.
            var usages = context.Usages.GetAllUsages()
                .Where(u => u.Origin is DatabaseRetrieveSource &&
                            !((DatabaseRetrieveSource)u.Origin).Container.Container.IsDisabled() &&
                            nonIndexedAttributesIds.Contains(u.Identifier))
                .ToList();

            var nonIndexedAttributesUsedInXPath =
                new List<(IAttr Attribute, IEnumerable<Usage> Usage)>();

            foreach (var nonIndexed in nonIndexedAttributesIds)
            {
                if (context.Progress.IsInspectionCancelled)
                {
                    return Enumerable.Empty<BestPracticeBotRecommendation>();
                }

                // This query is lazy: it runs once for Any below and again when the recommendation
                // walks the usages.
                var filteredUsages = usages
                    .Where(u => nonIndexed == u.Identifier as Identifier);

                if (filteredUsages.Any())
                {
                    // Single expects exactly one candidate attribute with this identifier and
                    // throws otherwise.
                    var attribute = nonIndexedAttributes.Single(a => a.Identifier == nonIndexed);
                    nonIndexedAttributesUsedInXPath.Add((attribute, filteredUsages));
                }
            }

            return CreateRecommendationsForNonIndexAttributesInXPath(nonIndexedAttributesUsedInXPath, context);
        }

        private IEnumerable<BestPracticeBotRecommendation> CreateRecommendationsForNonIndexAttributesInXPath(
            IEnumerable<(IAttr Attribute, IEnumerable<Usage> Usage)> nonIndexedAttributesUsedInXPath, BestPracticeBotContext context)
        {
            List<BestPracticeBotRecommendation> recommendations = new List<BestPracticeBotRecommendation>();
            nonIndexedAttributesUsedInXPath.ForEach(nonIndexed =>
            {
                // Returning from the lambda skips only this attribute. Every later attribute hits
                // the same check, so no further recommendations are added after cancellation.
                if (context.Progress.IsInspectionCancelled)
                {
                    return;
                }
                var attributeName = nonIndexed.Attribute.FullName;
                var recommendationBuilder = BestPracticeBotRecommendation.CreateBuilder()
                    .WithBestPractice(BestPractice)
                    .WithShortDescriptionForL1(ShortDescription(attributeName))
                    .WithL2Identified(L2Identified(attributeName))
                    .WithL2HowToFix(L2HowToFix(attributeName))
                    .WithL2PotentialImpact(L2PotentialImpact)
                    .WithFixer(new MXP003007016NonIndexedAttributeFixer())
                    .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForAttribute(nonIndexed.Attribute))
                    .WithNote(Note);

                List<RetrieveAction> retrieveActions = new List<RetrieveAction>();
                foreach (var usage in nonIndexed.Usage)
                {
                    // Leaving the lambda here drops the whole recommendation for this attribute,
                    // not just this usage. The usages were already filtered to enabled database
                    // retrieves, so this repeats that condition.
                    if (usage.Origin is not DatabaseRetrieveSource databaseRetrieveSource ||
                        databaseRetrieveSource.Container.Container.IsDisabled())
                    {
                        return;
                    }

                    // Each retrieve action becomes a usage location once, even when its XPath uses
                    // the attribute several times. For example, three usages from two retrieve
                    // actions give two locations.
                    if (!retrieveActions.Contains(databaseRetrieveSource.Container))
                    {
                        recommendationBuilder.WithUsageLocation(databaseRetrieveSource.Container);
                        retrieveActions.Add(databaseRetrieveSource.Container);
                    }
                }

                recommendations.Add(recommendationBuilder.Build());
            });
            return recommendations;
        }


        protected override BestPractice BestPractice { get; } = new(
            BestPracticeCategory.Performance,
            MXP007,
            "Non-indexed attribute is used in an XPath",
            BestPracticeBotDocCategoryToUrl.Mxp007,
            BestPracticeBotCodeGroup.Performance);
    }
}
