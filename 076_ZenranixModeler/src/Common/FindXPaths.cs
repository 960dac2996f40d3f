/*
 * Find query that lists XPath constraints across every module, optionally narrowed to forms marked
 * as inefficient. CollectControls binds two checkboxes to private flags. PerformQuery copies those
 * flags into an XPathConstraintMatcher. It then scans each module's domain model and its other
 * documents, adding a row for each match that shows the owning element and the constraint text.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Find;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.XPathConstraints;
using System;

namespace Zenranix.Modeler.Common
{
	// common/Find/FindXPaths/FindXPaths.cs
	public class FindXPaths : FindQueryBase
	{
		private readonly IProject project;
		/// <summary>
		/// With both flags false, every non-null constraint is listed. With either flag set, a
		/// constraint is listed if it has at least one of the enabled forms.
		/// </summary>
		private bool limitToOrOverAssociations;
		private bool limitToNotAssociation;

		public FindXPaths([NotNull] IProject project)
		{
			this.project = project ?? throw new ArgumentNullException(nameof(project));
		}

		public override LocalizableString SearchText
		{
			get { return "XPaths"; }
		}

		public override void CollectControls(IGroup form)
		{
			var optimizationGroup = form.AddGroupBox("Optimization");
			optimizationGroup.AddLabel("XPath constraints of the following forms can be inefficient when dealing with large amounts of data.");
			optimizationGroup.AddCheckBox("Limit to constraints with 'or' expression where both sides follow associations.")
				.Get(() => limitToOrOverAssociations)
				.Set(v => limitToOrOverAssociations = v);
			optimizationGroup.AddCheckBox("Limit to constraints with a 'not' expression with an association inside.")
				.Get(() => limitToNotAssociation)
				.Set(v => limitToNotAssociation = v);
		}

		public override FindResultSet PerformQuery()
		{
			var resultSet = new FindResultSet("Element", "XPath");
			var matcher = new XPathConstraintMatcher(limitToOrOverAssociations, limitToNotAssociation);

			foreach (var module in project.GetOrderedModules(ModuleTypeFilter.All, AppStoreModuleFilter.All))
			{
				// Document the modeler expects to exist regardless
				HandleDocument(resultSet, matcher, module.DomainModel);

				// Other documents
				foreach (var doc in module.GetDocuments(true, false))
				{
					HandleDocument(resultSet, matcher, doc);
				}
			}
			return resultSet;
		}

		private static void HandleDocument(FindResultSet resultSet, XPathConstraintMatcher matcher, IDocument document)
		{
			foreach (CachedPropertyPointer<XPathConstraint> xp in document.GetPrimitiveProperties<XPathConstraint>())
			{
				var xpVal = xp.Get();
				if (xpVal != null && matcher.IsMatch(xpVal))
				{
					// The row is keyed by the document and the owning object. The first column
					// describes the selectable element that GetSelectableElement resolves for that
					// object, and the second column shows the constraint as text.
					IDocumentObject documentObject = (IDocumentObject) xp.StorageObject;
					resultSet.Add(document, documentObject)
						.WithText(Description.TypeAndName(DocumentObjectUtil.GetSelectableElement(documentObject), false, true))
						.WithText(xpVal.ToString());
				}
			}
		}
	}
}
