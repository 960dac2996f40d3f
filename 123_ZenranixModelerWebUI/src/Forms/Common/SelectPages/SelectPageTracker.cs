/*
 * Runs as a project check that records which pages are used as select pages, so that
 * IsOnSelectPage can answer for any list widget. Each Check replaces the whole set, and closing
 * the project clears it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Zenranix.Modeler.WebUI.Forms.Common.SelectPages
{
	[Service]

	internal class SelectPageTracker : ISelectPageTracker, IProjectCheck
	{
		/// <summary>
		/// This set stays null until the first Check and after the project closes.
		/// </summary>
		private ISet<PageIdentifier> knownSelectPages;

		public int Weight
		{
			get { return 1; }
		}

		public bool IsOnSelectPage(IListWidget widget)
		{
			// The field is read once, so the null test and the lookup use the same set.
			ISet<PageIdentifier> pageIdentifiers = this.knownSelectPages;
			if (pageIdentifiers == null)
			{
				return false;
			}
			return widget.GetDocument() is Page page && pageIdentifiers.Contains(page.Identifier);
		}

		public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
		{
			// Keeps page usages whose origin is page settings either held by a selector marked as
			// a select page, or held by a grid control bar button whose grandparent is a reference
			// set selector.
			this.knownSelectPages = (from u in problems.GetAllUsages()
									 where u.Identifier is PageIdentifier select u into u 
									 where (u.Origin is PageSettings pageSettings && pageSettings.Container is SelectorBase associationWidget && associationWidget.GetPageSettingsConfig(pageSettings).IsSelectPage) || (u.Origin is PageSettings pageSettings2 && (pageSettings2.Container is GridControlBarButton gridControlBarButton) && gridControlBarButton.Container.Container is ReferenceSetSelector) select u).Select((Usage u) => (PageIdentifier)u.Identifier).ToSet<PageIdentifier>();
		}

		public void OnProjectClosed()
		{
			this.knownSelectPages = null;
		}
	}
}
