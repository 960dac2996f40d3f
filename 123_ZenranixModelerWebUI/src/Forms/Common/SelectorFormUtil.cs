/*
 * Checks a page chosen as the select page of an element. Inside the page check callback it finds
 * the one allowed list widget, checks its entity against the expected one, and then applies grid
 * or list-view rules. Each problem is attached both to the widget or page and to the origin
 * element, so it appears in both places. Warnings point the user to the origin's own
 * selection-constraint properties in place of data-source constraints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	public static class SelectorFormUtil
	{
		public static void CheckSelectorForm(IDocumentObject origin, IProblems problems, PageSettings selectPageSettings, PageSettingsConfig selectPageConfig, IEntity expectedEntity, IEnumerable<Type> allowedWidgetTypes)
		{
			// A readable form of the origin's type name, used in messages as "this {what}".
			string what = origin.GetType().Name.DeCamelCase(capitalize: true);
			selectPageSettings.Check(problems, selectPageConfig, page =>
				{
					// Only widgets whose exact runtime type is listed are counted, because
					// Contains is tested on GetType, so subclasses of an allowed type are not
					// counted.
					ListenTargetWidget[] widgets = page.GetNonLayoutWidgetsInContent<ListenTargetWidget>().Where(x => allowedWidgetTypes.Contains(x.GetType())).ToArray();
					// Both zero and several matches report the same error and skip every later
					// check. For example, two allowed grids on the page give one error and no grid
					// checks.
					if (widgets.Length != 1)
					{
						var expected = allowedWidgetTypes.Select(t => t.Type(capitalize: true)).CommasAnd(" or ");
						problems.LegacyAddError("Select page should contain exactly one {0}.", expected).At(page).At(origin);
						return;
					}
					ListenTargetWidget listenTargetWidget = widgets.Single();
					// An entity mismatch is reported as an error, but the widget-specific checks
					// below still run.
					if (!listenTargetWidget.GetEntity().Apply(e => e.IsSpecializationOf(expectedEntity)))
					{
						problems.AddError("{0} of the {1} in the select page is not (a specialization of) {2} of this {3}.",
							listenTargetWidget.GetEntity().TypeAndName(entityType: false, modelType: true),
							listenTargetWidget.Type(capitalize: true),
							expectedEntity.TypeAndName(entityType: true, modelType: true),
							what).At(listenTargetWidget).At(origin);
					}
					// Any widget that is not a Grid is cast to ListView, so the allowed types must
					// be limited to these two.
					if (listenTargetWidget is Grid)
						CheckGrid(origin, problems, what, (Grid)listenTargetWidget);
					else
						CheckListView(origin, problems, what, (ListView)listenTargetWidget);
				});
		}

		private static void CheckListView(IDocumentObject origin, IProblems problems, string what, ListView listView)
		{
			var datasource = listView.DataSource as ListViewSource;
			if (datasource != null && datasource.XPathConstraint != null)
			{
				problems.AddWarning(GetConstraintsWarning(what, listView, "XPath constraint"))
					.At(listView).At(origin);
			}
			// Any click action other than NoAction is an error on a select page.
			if (!(listView.ClickAction is NoAction))
			{
				problems.LegacyAddError("Click action must be set to 'None' when the page is used for selecting.")
					.At(listView).At(origin);
			}
		}

		private static void CheckGrid(IDocumentObject origin, IProblems problems, string what, Grid grid)
		{
			if (!grid.ControlBar.Buttons.Any(b => b is SelectButton))
			{
				problems.LegacyAddError("The grid of the select page should contain a 'Select' button.")
					.At(grid).At(origin);
			}

			// Only a ReferenceSelector origin forbids multi-select. Other origins accept either
			// selection mode.
			if ((origin is WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors.ReferenceSelector) && grid.MultiSelect)
			{
				problems.LegacyAddError("The selection mode of the grid should be 'single selection', because it is used on the select page of a reference selector.")
					.At(grid).At(origin);
			}
			var datasource = grid.DataSource as DatabaseSource;
			if (datasource != null)
			{
				if (datasource.XPathConstraint != null)
					problems.AddWarning(GetConstraintsWarning(what, grid, "XPath constraint")).At(grid).At(origin);
				// The warning is raised when the remove-from-context setting is on or at least one
				// id is listed, even if the XPath warning above was also raised.
				if (datasource.RemoveAllFromContext || datasource.RemoveFromContextIds.Count > 0)
					problems.AddWarning(GetConstraintsWarning(what, grid, "Remove from context")).At(grid).At(origin);
			}
		}

		private static string GetConstraintsWarning(string what, EntityWidget entityWidget, string propertyName)
		{
			return $"Property '{propertyName}' on the {entityWidget.Type(capitalize: true)} of the select page has no effect when the page is used for selecting. Instead, the selection constraints properties of the {what} can be used to constrain the selectable objects.";
		}
	}
}
