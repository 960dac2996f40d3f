/*
 * Reports sort-bar use of non-indexed attributes whose data type is in an allowed list. It first
 * collects the project's non-indexed attributes of those types. It then keeps the usages whose
 * origin sits in a GridSortItem and refers to one of them, and emits one recommendation per
 * distinct attribute with at least one such usage. Each recommendation names the attribute by full
 * name, points its cause at the attribute and lists the matching usages as usage locations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.ObleVio.PerformanceBot.Detectors.Utils;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Page
{
    [Service]
    internal class MXP003NonIndexedAttributeUsedInSortingDetector : IStaticCodeAnalysisDetector
    {
        private const string MXP003 = nameof(MXP003);

        public string                                Code                    { get { return MXP003;                                          } }
        public string                                CodeDescription         { get { return "Index missing in sorting a data grid";          } }
        public string                                DocumentationUrl        { get { return PerformanceBotDocCategoryToUrl.Mxp003;  } }
        public PerformanceBotCodeGroup CodeGroup               { get { return PerformanceBotCodeGroup.Page;         } }

        private static string ShortDescription(string attributeName)    => $"Non-indexed attribute '{attributeName}' is used in sorting";
        private static string L2Identified(string attributeName)        => $"{MXP003}: Non-indexed attribute '{attributeName}' is used in a Sort bar.";
        private static string L2PotentialImpact                         => "This may affect the time taken to load and display the page.";
        private static string L2HowToFix(string attributeName)          => $"Consider adding an index to the attribute '{attributeName}' or remove it from the Sort bar.";
        private static string Note                                      => "Note: only apply if your use case meets the one described in the documentation.";

        public IEnumerable<PerformanceBotRecommendation> DetectProblems(StaticCodeAnalysisContext context)
        {
            return FindDateTimeAttributesUsedInSorting(context);
        }


        private IEnumerable<PerformanceBotRecommendation> FindDateTimeAttributesUsedInSorting(StaticCodeAnalysisContext context)
        {
            // Only DateTime is listed, so non-indexed attributes of any other type never produce a
            // recommendation; adding a type here widens the check.
            var allowedDataTypes        = new List<DataType> { DataType.DateTime };
            var nonIndexedAttributes    = DomainModelUtils.FindNonIndexedAttributes(context.Project).Where(a => allowedDataTypes.Contains(a.Type.GetDataType())).ToList();

            var nonIndexedAttributesIds     = nonIndexedAttributes.Select(a => a.Identifier).Distinct();
            // A usage is kept when its Identifier is in the non-indexed set and its origin's
            // container is a GridSortItem. ToList fixes the result because it is read again for
            // every reported attribute.
            var usagesOfAttributes          = context.Usages.GetAllUsages().Where(u => u.Origin.GetUntypedContainer() is GridSortItem && nonIndexedAttributesIds.Contains(u.Identifier)).ToList();
            var idsOfAttributesUsedInSorting = usagesOfAttributes.Select(u => u.Identifier).Distinct();

            // Keeps, in the order of nonIndexedAttributes, each distinct non-indexed identifier
            // that occurs in at least one sort usage. An attribute used in several sort bars still
            // appears once.
            var problematicAttributes = nonIndexedAttributesIds.Where(a => idsOfAttributesUsedInSorting.Contains(a));

            return CreateProblemsForNonIndexAttributesInSorting(problematicAttributes, nonIndexedAttributes, usagesOfAttributes);
        }

        private IEnumerable<PerformanceBotRecommendation> CreateProblemsForNonIndexAttributesInSorting(
            IEnumerable<AttributeIdentifier>    problematicAttributes, 
            IEnumerable<IAttr>                  nonIndexedAttributes, 
            IEnumerable<Usage>                  usagesOfAttributes)
        {
            // The Select is not materialized, so recommendations, each with a new fixer, are built
            // only when the caller enumerates the result. Example: for non-indexed DateTime
            // attributes A and B, where A sits in two sort bars and B in none, one recommendation
            // for A is produced. It gets two usage locations if both usage origins are
            // AttributeRef entries for A.
            return problematicAttributes.Select(problematicAttribute =>
            {
                // Single expects exactly one attribute per identifier and throws if there is none
                // or more than one.
                var attribute   = nonIndexedAttributes.Single(a => a.Identifier == problematicAttribute);
                var attrFullName= attribute.FullName;
                var recommendationBuilder = PerformanceBotRecommendation.CreateBuilder()
                    .WithCode                   (Code)
                    .WithShortDescriptionForL1  (ShortDescription(attrFullName))
                    .WithL2Identified           (L2Identified(attrFullName))
                    .WithL2HowToFix             (L2HowToFix(attrFullName))
                    .WithL2PotentialImpact      (L2PotentialImpact)
                    .WithFixer(new MXP003007NonIndexedAttributeFixer())
                    .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForAttribute(attribute))
                    .WithDocumentationUrl       (DocumentationUrl)
                    .WithNote(Note);

                // Only usages whose origin is an AttributeRef with this attribute's id are added,
                // each contributing its container as a usage location on the builder before Build.
                usagesOfAttributes
                    .Where(use => use.Origin is Zenranix.Modeler.DomainModels.Refs.AttributeRef && ((Zenranix.Modeler.DomainModels.Refs.AttributeRef)use.Origin).AttributeId == problematicAttribute)
                    .ForEach(use => recommendationBuilder.WithUsageLocation(use.Origin.GetUntypedContainer()));
                return recommendationBuilder.Build();
            });
        }
    }
}
