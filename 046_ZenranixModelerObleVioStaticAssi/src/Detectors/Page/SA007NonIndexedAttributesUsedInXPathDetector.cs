/*
 * Reports non-indexed attributes, of any data type, that are referenced from database retrieve
 * sources. FindNonIndexedAttributesUsedInXPath collects all non-indexed attributes and their
 * identifiers and keeps the usages that name one of them and whose origin is a
 * DatabaseRetrieveSource. It hands the surviving identifiers to
 * CreateProblemsForNonIndexAttributesInSorting. Each resulting problem is placed at the attribute
 * and at the container of every matching retrieve source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Pages;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Page
{
    [Service]
    class SA007NonIndexedAttributesUsedInXPathDetector : IStaticCodeAnalysisDetector
    {
        public string Code => "SA007";
        public string CodeDescription => "Non-indexed attribute is used in an XPath";

        public IEnumerable<StaticCodeAnalysisProblem> DetectProblems(StaticCodeAnalysisContext context)
        {
            return FindNonIndexedAttributesUsedInXPath(context);
        }


        private IEnumerable<StaticCodeAnalysisProblem> FindNonIndexedAttributesUsedInXPath(StaticCodeAnalysisContext context)
        {
            var nonIndexedAttributes = DomainModelUtils.FindNonIndexedAttributes(context.Project).ToList();
            // The set gives quick membership checks for the usage filter and drops duplicate
            // identifiers, so each attribute is reported at most once.
            var nonIndexedAttributesIds = nonIndexedAttributes.Select(a => a.Identifier).ToSet();

            // No data type filter applies here: any non-indexed attribute counts once one of its
            // usages has a DatabaseRetrieveSource as origin.
            var usagesOfNonIndexedAttributesWithinRetrieves = context.Usages.GetAllUsages()
            .Where(u => nonIndexedAttributesIds.Contains(u.Identifier))
            .Where(u => u.Origin is DatabaseRetrieveSource)
            .ToList();

            var idsOfAttributesWithoutIndexUsedInXPath = usagesOfNonIndexedAttributesWithinRetrieves.Select(u => u.Identifier);
            // Keeps identifiers with at least one retrieve usage; Contains on the deferred Select
            // rescans the usage list for each identifier.
            var problematicAttributes = nonIndexedAttributesIds.Where(a => idsOfAttributesWithoutIndexUsedInXPath.Contains(a));

            return CreateProblemsForNonIndexAttributesInSorting(problematicAttributes, nonIndexedAttributes, usagesOfNonIndexedAttributesWithinRetrieves);
        }

        IEnumerable<StaticCodeAnalysisProblem> CreateProblemsForNonIndexAttributesInSorting(
        IEnumerable<AttributeIdentifier> attributesUsedInSorting,
        IEnumerable<IAttr> nonIndexedAttributes,
        IEnumerable<Usage> usagesWithinXPath)
        {
            // The Select is not materialized, so problems are built anew on each enumeration of
            // the returned sequence.
            return attributesUsedInSorting.Select(usedAttribute =>
            {
                // Single requires exactly one attribute with this identifier and throws otherwise.
                var nonIndexedAttribute = nonIndexedAttributes.Single(a => (Identifier)a.Identifier == (Identifier)usedAttribute);
                var title = nonIndexedAttribute.FullName;
                var problem =
                    new StaticCodeAnalysisProblem(
                            Code,
                            $"Non-indexed attribute '{title}' is used in an XPath expression",
                            $"Non-indexed attribute '{title}' is used in an XPath expression, which can result in a performance cost.",
                            $"Consider adding an index to the attribute '{title}' to improve performance.")
                    .WithFixer(new Fixers.Microflow.NonIndexedAttributeFixer())
                    .At(nonIndexedAttribute);

                // Every retrieve usage of this attribute adds its source's container as a
                // location; for example, two retrieves on one attribute give two container
                // locations besides the attribute itself.
                usagesWithinXPath
                .Where(u => (Identifier)(AttributeIdentifier)u.Identifier == (Identifier)usedAttribute)
                .ForEach(use =>
                {
                    if (use.Origin is DatabaseRetrieveSource source)
                    {
                        problem.At(source.Container);
                    }
                });

                // The document link is set only after all locations are added, just before the
                // problem is returned.
                problem.WithDocument(ConvertDocCategoryToUrl.AssistGeneral);
                return problem;
            });
        }
    }
}
