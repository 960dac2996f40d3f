/*
 * Lists the XPath constraints found in every module's domain model and documents, one row per
 * constraint with the owning element's description and the constraint text. Two check boxes in the
 * form set flags that are passed to an XPathConstraintMatcher when the query runs. With both flags
 * off every constraint is listed. Otherwise only constraints are listed that contain an 'or' over
 * associations on both sides or a 'not' around an association.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using System;

namespace Zenranix.Modeler.Common
{
    public class FindXPaths : FindQueryBase
    {
        private readonly IProject project;
        /// <summary>
        /// Both flags start as false, so a query run without touching the form lists every
        /// constraint.
        /// </summary>
        private bool limitToOrOverAssociations;
        private bool limitToNotAssociation;

        public FindXPaths([NotNull] IProject project)
        {
            this.project = project ?? throw new ArgumentNullException(nameof(project));
        }

        public override string SearchText => "XPaths";

        public override void CollectControls(IGroup form)
        {
            var optimizationBox = form.AddGroupBox("Optimization");
            optimizationBox.AddLabel("XPath constraints of the following forms can be inefficient when dealing with large amounts of data.");
            optimizationBox.AddCheckBox("Limit to constraints with 'or' expression where both sides follow associations.").Get(() => limitToOrOverAssociations).Set(v => limitToOrOverAssociations = v);
            optimizationBox.AddCheckBox("Limit to constraints with a 'not' expression with an association inside.").Get(() => limitToNotAssociation).Set(v => limitToNotAssociation = v);
        }

        public override FindResultSet PerformQuery()
        {
            var results = new FindResultSet("Element", "XPath");
            // A new matcher is built on each run, so flag changes made in the form take effect on
            // the next PerformQuery.
            var matcher = new XPathConstraintMatcher(limitToOrOverAssociations, limitToNotAssociation);
            foreach (var module in project.GetModules())
            {
                HandleDocument(results, matcher, module.DomainModel);

                foreach (var doc in module.GetDocuments(true, false))
                {
                    HandleDocument(results, matcher, doc);
                }
            }
            return results;
        }

        private static void HandleDocument(FindResultSet resultSet, XPathConstraintMatcher matcher, IDocument document)
        {
            document.ForEachPrimitivePropertyDo<XPathConstraint>((obj, _, constraint) =>
            {
                // Null constraint properties are skipped before matching, so the matcher never
                // receives null.
                if (constraint == null || !matcher.IsMatch(constraint))
                {
                    return;
                }

                // The row is filed under the document being scanned. Its text describes the
                // element that GetSelectableElement picks for the owning object.
                var owned = obj as IDocumentObject;
                var row = resultSet.Add(document, owned);
                row.WithText(Utility.Description.TypeAndName(DocumentObjectUtil.GetSelectableElement(owned))).WithText(constraint.ToString());
            });
        }
    }
}
