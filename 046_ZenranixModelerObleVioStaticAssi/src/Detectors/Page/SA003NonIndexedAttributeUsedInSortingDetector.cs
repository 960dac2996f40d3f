/*
 * Finds non-indexed DateTime attributes that are referenced from data grid sort items and reports
 * one problem per such attribute. FindDateTimeAttributesUsedInSorting narrows the domain model's
 * non-indexed attributes to the DateTime type, then keeps the usages whose origin sits in a
 * GridSortItem. It passes the matching identifiers, the attributes and those usages to
 * CreateProblemsForNonIndexAttributesInSorting. That method places each problem at the attribute
 * itself and at the container of each usage that refers to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Pages;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.Pages.Widgets.PluggableWidgets.Galleries;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Properties.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Page
{
    [Service]
    class SA003NonIndexedAttributeUsedInSortingDetector : IStaticCodeAnalysisDetector
    {
        public string Code => "SA003";

        public string CodeDescription => "Index missing in sorting a data grid";

        public IEnumerable<StaticCodeAnalysisProblem> DetectProblems(StaticCodeAnalysisContext context)
        {

            return FindDateTimeAttributesUsedInSorting(context);
        }


        private IEnumerable<StaticCodeAnalysisProblem> FindDateTimeAttributesUsedInSorting(StaticCodeAnalysisContext context)
        {

            // Only DateTime counts; adding a DataType here widens the check to non-indexed
            // attributes of that type with no other change.
            var problematicDataTypes = new List<DataType>
            {
                DataType.DateTime
            };

            var nonIndexedAttributesWithProblematicDataType = DomainModelUtils.FindNonIndexedAttributes(context.Project).Where(a => problematicDataTypes.Contains(a.Type.GetDataType())).ToList();
            // Distinct is deferred, so this sequence is evaluated again over the list each time it
            // is searched below.
            var nonIndexedAttributesIds = nonIndexedAttributesWithProblematicDataType.Select(a => a.Identifier).Distinct();

            // A usage qualifies only when its origin's container is a GridSortItem and its
            // identifier belongs to a non-indexed DateTime attribute; usages anywhere else are
            // ignored.
            var usagesOfNonIndexedAttributesInDataGridSortBar = context.Usages.GetAllUsages().Where(u => u.Origin.GetUntypedContainer() is GridSortItem && nonIndexedAttributesIds.Contains(u.Identifier)).ToList();
            var idsOfAttributesUsedInSorting = usagesOfNonIndexedAttributesInDataGridSortBar.Select(u => u.Identifier).Distinct();
            // Keeps each non-indexed DateTime identifier that has at least one sort-item usage, so
            // an attribute used in three sort items still yields a single problem.
            var problematicAttributes = nonIndexedAttributesIds.Where(a => idsOfAttributesUsedInSorting.Contains(a));

            return CreateProblemsForNonIndexAttributesInSorting(problematicAttributes, nonIndexedAttributesWithProblematicDataType, usagesOfNonIndexedAttributesInDataGridSortBar);
        }

        IEnumerable<StaticCodeAnalysisProblem> CreateProblemsForNonIndexAttributesInSorting(
            IEnumerable<AttributeIdentifier> problematicAttributes,
            IEnumerable<IAttr> nonIndexedAttributes,
            IEnumerable<Usage> usagesOfAttributes)
        {
            // The Select is not materialized, so a fresh set of problem objects is built each time
            // the caller enumerates the result.
            return problematicAttributes.Select(problematicAttribute =>
            {
                // Single throws unless exactly one attribute in the list has this identifier.
                var validatedAttribute = nonIndexedAttributes.Single(a => (Identifier)a.Identifier == (Identifier)problematicAttribute);
                var title = validatedAttribute.FullName;

                var problem = new StaticCodeAnalysisProblem(
                            Code,
                            $"Non Indexed attribute '{title}' is used in sorting",
                            $"Non-indexed attribute '{title}' is used in sorting, which may impact the performance",
                            $"Consider adding an index to the attribute '{title}' or remove it from the Sort bar")
                            .WithFixer(new Fixers.Microflow.NonIndexedAttributeFixer())
                            .At(validatedAttribute)
                            .WithDocument(ConvertDocCategoryToUrl.AssistGeneral);

                // Only usages whose origin is an AttributeRef to this attribute add a location, at
                // the origin's container; for example, an attribute used in two sort items gets
                // the attribute location plus At calls for both sort items.
                usagesOfAttributes
                .Where(use => use.Origin is AttributeRef attributeRef && attributeRef.AttributeId == (Identifier)problematicAttribute)
                .ForEach(use =>
                {
                    problem.At(use.Origin.GetUntypedContainer());
                });

                return problem;
            });
        }

    }
}
