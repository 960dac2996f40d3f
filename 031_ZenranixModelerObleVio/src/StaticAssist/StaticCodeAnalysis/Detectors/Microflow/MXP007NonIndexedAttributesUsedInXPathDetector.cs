/*
 * Reports attributes that have no index and an indexable type and are used by database retrieves.
 * It collects the project's non-indexed attributes and keeps those of date-time, decimal, float,
 * integer or short bounded string type. It then scans every usage in the analysis context for ones
 * that point to such an attribute and whose origin is a DatabaseRetrieveSource. Each matching
 * attribute yields one recommendation with a fixer and a note. The recommendation lists each
 * distinct retrieve action where the attribute is used.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.PerformanceBot.Detectors.Utils;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Microflow
{
    [Service]
    internal class MXP007NonIndexedAttributesUsedInXPathDetector : IStaticCodeAnalysisDetector
    {
        private const string MXP007 = "MXP007";
        /// <summary>
        /// Shared potential-impact text, the same for every attribute reported.
        /// </summary>
        private const string L2PotentialImpact = "This may affect the time taken to retrieve objects from a database.";

        public string Code => MXP007;
        public string CodeDescription => "Non-indexed attribute is used in an XPath";

        public string DocumentationUrl => PerformanceBotDocCategoryToUrl.Mxp007;
        public PerformanceBotCodeGroup CodeGroup => PerformanceBotCodeGroup.Microflow;

        private string ShortDescription(string attributeName) =>
            $"Non-indexed attribute '{attributeName}' is used in an XPath expression";

        private string L2Identified(string attributeName) =>$"MXP007: Non-indexed attribute '{attributeName}' is used in an XPath expression.";
        private string L2HowToFix(string attributeName) =>
            $"Consider adding an index to the attribute '{attributeName}' to improve performance.";

        /// <summary>
        /// Appended to every recommendation built below.
        /// </summary>
        private static string Note => "Note: only apply if your use case meets the one described in the documentation.";

        public IEnumerable<PerformanceBotRecommendation> DetectProblems(StaticCodeAnalysisContext context)
        {
            return FindNonIndexedAttributesUsedInXPath(context);
        }

        private IEnumerable<PerformanceBotRecommendation> FindNonIndexedAttributesUsedInXPath(StaticCodeAnalysisContext context)
        {
            // The list is kept as well as the id set so that
            // CreateProblemsForNonIndexAttributesInSorting can look up each attribute's full name
            // and cause location.
            List<IAttr> notIndexedAttributes = DomainModelUtils.FindNonIndexedAttributes(context.Project)
                .Where(a => HasTypeSuitableForIndexing(a.Type))
                .ToList();
            HashSet<AttributeIdentifier> nonIndexedAttributesIds = notIndexedAttributes.Select(a => a.Identifier).ToSet();

            // The explicit IIdentifier type argument lets a usage's IIdentifier be tested against
            // the AttributeIdentifier entries with LINQ Contains. Only usages that come from a
            // database retrieve remain.
            List<Usage> usagesWithinXPath = context.Usages.GetAllUsages()
                .Where(u => nonIndexedAttributesIds.Contains<IIdentifier>(u.Identifier))
                .Where(u => u.Origin is DatabaseRetrieveSource)
                .ToList();
            IEnumerable<IIdentifier> idsOfAttributesWithoutIndexUsedInXPath = usagesWithinXPath.Select(u => u.Identifier);

            // The ids are taken from the set rather than from the usages, so an attribute used in
            // many retrieves appears once.
            IEnumerable<AttributeIdentifier> attributesUsedInSorting = nonIndexedAttributesIds.Where(a => idsOfAttributesWithoutIndexUsedInXPath.Contains(a));

            // Results are lazy: recommendations are built only when the caller enumerates them.
            return CreateProblemsForNonIndexAttributesInSorting(attributesUsedInSorting, notIndexedAttributes,
                usagesWithinXPath);
        }

        private bool HasTypeSuitableForIndexing(IAttributeType attributeType)
        {
            // Numeric and date-time attributes qualify by data type alone. A new list is allocated
            // on each call.
            if (new List<DataType>
                    {
                        DataType.DateTime,
                        DataType.Decimal,
                        DataType.Float,
                        DataType.Integer
                    }.Contains(attributeType.GetDataType()))
            {
                return true;
            }
            else if (attributeType is StringAttributeType stringType)
            {
                // Strings qualify only when bounded and shorter than 200. For example, a length of
                // 199 passes and 200 does not.
                return IsNotLongString(stringType);
            }

            // Every other attribute type is skipped and never reported.
            return false;
        }

        private bool IsNotLongString(StringAttributeType stringType) =>
            !stringType.HasUnlimitedLength && stringType.Length < 200;

        private IEnumerable<PerformanceBotRecommendation> CreateProblemsForNonIndexAttributesInSorting(
            IEnumerable<AttributeIdentifier> attributesUsedInSorting, IEnumerable<IAttr> nonIndexedAttributes,
            IEnumerable<Usage> usagesWithinXPath)
        {
            // Produces exactly one recommendation per attribute id passed in.
            return attributesUsedInSorting.Select(usedAttribute =>
            {
                // Single throws if no attribute or more than one attribute has this id. The ids
                // come from this same list, so at least one matches.
                IAttr attribute = nonIndexedAttributes.Single(a => a.Identifier == usedAttribute);
                string attributeName = attribute.FullName;

                PerformanceBotRecommendation.PerformanceBotRecommendationBuilder recommendationBuilder = PerformanceBotRecommendation.CreateBuilder()
                    .WithCode(Code)
                    .WithShortDescriptionForL1(ShortDescription(attributeName))
                    .WithL2Identified(L2Identified(attributeName))
                    .WithL2PotentialImpact(L2PotentialImpact)
                    .WithL2HowToFix(L2HowToFix(attributeName))
                    .WithDocumentationUrl(DocumentationUrl)
                    .WithFixer(new MXP003007NonIndexedAttributeFixer())
                    .WithCauseLocation(RecommendationAnalyticsCauseLocation.ForAttribute(attribute))
                    .WithNote(Note);

                // Narrows the usages to those of the current attribute, so each recommendation
                // lists only its own retrieve actions.
                IEnumerable<Usage> usagesWithOneAttribute =
                    usagesWithinXPath.Where(u => (AttributeIdentifier)u.Identifier == usedAttribute);
                // Tracks containers already added. Two usages inside the same retrieve action
                // therefore add one usage location, not two.
                List<RetrieveAction> containersReported = new List<RetrieveAction>();

                usagesWithOneAttribute.ForEach(use =>
                {
                    // Repeats the origin filter applied earlier and binds the source so that its
                    // Container can be used.
                    if (!(use.Origin is DatabaseRetrieveSource source))
                    {
                        return;
                    }

                    if (!containersReported.Contains(source.Container))
                    {
                        recommendationBuilder.WithUsageLocation(source.Container);
                        containersReported.Add(source.Container);
                    }
                });

                // Build runs after the loop has added all usage locations to the builder.
                return recommendationBuilder.Build();
            });
        }
    }
}
