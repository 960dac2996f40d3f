/*
 * Validates a page that serves as the selection page for an origin widget, and adds errors located
 * at both the offending element and the origin. The page must hold exactly one list widget whose
 * entity specializes the expected entity. The widget is then checked as a grid or as a list view.
 * Grids must carry a select button, and their selection mode and default button are checked
 * against the origin's widget type. List views must have a click action that does nothing.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using System;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.Common.SelectPages
{
	internal static class SelectPageChecker
	{
		/// <summary>
		/// This array only names the allowed types in the CE0620 message; it does not filter the
		/// widgets that are found.
		/// </summary>
		private static readonly Type[] allowedWidgetTypes = new Type[]
		{
			typeof(ListView),
			typeof(DataGrid),
			typeof(TemplateGrid)
		};

		public static void CheckSelectPage(IProblems problems, Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page page, IDocumentObject origin, IEntity expectedEntity)
		{
			string originDescription = Description.Type(origin, true);
			var foundWidgets = (from w in page.GetAllStorageObjects<IListWidget>()
								select w).ToArray<IListWidget>();
			// Zero widgets, or two or more (for example a data grid next to a list view), give one
			// error, and every later check is skipped.
			if (foundWidgets.Length != 1)
			{
				string commaSepAllowedWidgetTypes = StringUtil.CommasAnd(from t in allowedWidgetTypes
																		 select Description.Type(t, true), " or ");

				problems.AddError(ProblemDescriptions.CE0620__SELECT_PAGE_SHOULD_CONTAIN_EXACTLY_ONE(commaSepAllowedWidgetTypes)).At(page).At(origin);
				return;
			}
			IListWidget listWidget = foundWidgets.Single<IListWidget>();
			// With no entity configured, no further checks run and no error is added.
			if (listWidget.EntityId == null)
			{
				return;
			}
			// The entity test passes for the expected entity itself or any specialization of it,
			// with false passed to Apply as the fallback.
			bool isCorrectEntity = listWidget.GetEntity().Apply((IEntity e) => e.IsSpecializationOf(expectedEntity), false);
			// A wrong entity is reported, but the grid or list view checks still run.
			if (!isCorrectEntity)
			{
				string listWidgetDescription = Description.Type(listWidget, true);
				string expectedEntityDescription = Description.TypeAndName(expectedEntity, true, true);

				problems.AddError(ProblemDescriptions.CE6517__LISTWIDGETDESCRIPTION_IN_SELECT_PAGE_OF_ORIGINDESCRIPTION_MUST(listWidgetDescription, originDescription, originDescription, listWidgetDescription, expectedEntityDescription)).At(listWidget).At(origin);
			}
			// Any list widget that is not a Grid is cast to ListView.
			Grid grid = listWidget as Grid;
			if (grid != null)
			{
				SelectPageChecker.CheckGrid(origin, problems, originDescription, grid);
				return;
			}
			SelectPageChecker.CheckListView(origin, problems, (ListView)listWidget);
		}

		private static void CheckListView(IDocumentObject origin, IProblems problems, ListView listView)
		{
			if (!(listView.ClickAction is Zenranix.Modeler.WebUI.Forms.Actions.DoNothingClientAction))
			{
				problems.AddError(ProblemDescriptions.CE0622__CLICK_ACTION_MUST_BE_SET_TO_NONE_WHEN_PAGE_USED_FOR_SELECTING).At(listView).At(origin);
			}
		}

		private static void CheckGrid(IDocumentObject origin, IProblems problems, string originDescription, Grid grid)
		{
			// Only the first select button in the control bar is considered.
			SelectButton selectButton = grid.ControlBar.Items.OfType<SelectButton>().FirstOrDefault<SelectButton>();
			if (selectButton == null)
			{
				problems.AddError(ProblemDescriptions.CE0623__GRID_OF_SELECT_PAGE_SHOULD_CONTAIN_SELECT_BUTTON).At(grid).At(origin);
				return;
			}
			// The origin-type rules are separate ifs, so each one that matches adds its own error.
			if (origin is ReferenceSelector)
			{
				// Reference selectors pick a single object, so multi-select grids are rejected.
				// With no selection mode, the select button must be the default button.
				if (grid.MultiSelect)
				{
					problems.AddError(ProblemDescriptions.CE0624__SELECTION_MODE_OF_GRID_CANNOT_BE_MULTI_SELECTION_OR_SIMPLE_MULTI_SELECTION_BECAUSE_GRID_USED_ON_SELECT_PAGE_OF_REFERENCE_SELECTOR).At(grid).At(origin);
				}
				else if (grid.SelectionMode == GridSelectionMode.None && selectButton != grid.ControlBar.DefaultButton)
				{
					problems.AddError(ProblemDescriptions.CE0625__SELECT_BUTTON_SHOULD_BE_DEFAULT_BUTTON_IF_SELECTION_MODE_OF_GRID_NO_SELECTION_BECAUSE_GRID_USED_ON_SELECT_PAGE_OF_REFERENCE_SELECTOR).At(grid).At(origin);
				}
			}
			// Reference set selectors need a multi-select grid.
			if (origin is InputReferenceSetSelector && !grid.MultiSelect)
			{
				problems.AddError(ProblemDescriptions.CE0626__SELECTION_MODE_OF_GRID_SHOULD_BE_MULTI_SELECTION_OR_SIMPLE_MULTISELECTION_BECAUSE_IT_USED_ON_SELECT_PAGE_OF_INPUT_REFERENCE_SET_SELECTOR).At(grid).At(origin);
			}
			// An add button of a reference set selector needs the select button to be the default
			// button when the grid has no selection mode.
			if (origin is Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars.DataGridAddButton && grid.SelectionMode == GridSelectionMode.None && selectButton != grid.ControlBar.DefaultButton)
			{
				problems.AddError(ProblemDescriptions.CE0627__SELECT_BUTTON_SHOULD_BE_DEFAULT_BUTTON_IF_SELECTION_MODE_OF_GRID_NO_SELECTION_BECAUSE_GRID_USED_ON_SELECT_PAGE_OF_REFERENCE_SET_SELECTOR_ADD_BUTTO).At(grid).At(origin);
			}
		}
	}
}
