/*
 * Generates overview pages and fills grids, template grids and list views with content taken from
 * an entity's attributes. GenerateOverviewPage creates a page in the module and titles it in
 * English/default and Dutch. It builds a data grid over a database source for persistable
 * entities, or over a microflow the user picks otherwise. It then adds columns and New/Edit
 * buttons aimed at the entity's "_NewEdit" page, plus Delete for persistable entities, before
 * fixing element names and adding the page to the module. The other public methods replace
 * existing columns, sort bars, search fields or buttons, all using the attribute list from
 * PageGeneratorUtil.GetAttributesToGenerate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeleteButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.EditButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.ComparisonSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.DropDownSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SortBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
	public static class OverviewPageGenerator
	{
		static internal void GenerateOverviewPage(IModule module, IEntity entity, string pageName) {
			// If creation fails or yields something other than a Page, nothing is generated.
			var page = PageDocumentType.Instance.CreateDocument((IFolder) module, pageName).ValueOrDefault as Page;
			if (page == null) {
				return;
			}

			// This caption feeds the page title and the New/Edit form titles below.
			string entityCaption = entity.Name.DeCamelCase().TitleCase();
			page.TitleText.SetEnglishAndDefault(entityCaption + " Overview");
			page.TitleText.Set("nl_NL", entityCaption + " Overzicht");

			DataGrid dataGrid = new DataGrid(page, true);

			if (entity.Persistable) {
				var source = new DatabaseSource(dataGrid, new RootEntityPath(entity));
				dataGrid.DataSource = source;
				GenerateGridSearchFields(source, entity);
			} else {
				// For non-persistable entities the user picks a microflow with no parameters
				// (empty list) that returns a list of the entity. If none is chosen, no data
				// source is set here and no search fields are generated.
				var microflow = CommonSelectors.SelectMicroflow(dataGrid, null, new List<NameAndType>(), DataType.List(entity));
				if (microflow.HasValue) {
					var source = new MicroflowSource(dataGrid, microflow.Value.Identifier, false);
					dataGrid.DataSource = source;
				}
			}

			GenerateGridColumns(dataGrid, entity);

			// The edit page is only referenced by identifier; no page with that name is created
			// here.
			var editPageId = new PageIdentifier(module.Identifier, entity.Name + "_NewEdit");
			var newButton = new GridNewButton(dataGrid.ControlBar, true);
			dataGrid.ControlBar.AddItem(newButton);
			newButton.Entity = entity;
			// New and Edit share the same edit page id, and each overrides the form title with
			// "New" or "Edit" plus the caption.
			newButton.SetEditInForm(editPageId);
			newButton.PageSettings.OverrideFormTitle = true;
			newButton.PageSettings.FormTitle = "New " + entityCaption;

			var editButton = new GridEditButton(dataGrid.ControlBar, true);
			dataGrid.ControlBar.AddItem(editButton);
			editButton.PageSettings.PageId = editPageId;
			editButton.PageSettings.OverrideFormTitle = true;
			editButton.PageSettings.FormTitle = "Edit " + entityCaption;
			editButton.IsDefaultButton = true;

			// Delete is added only for persistable entities, matching the database-source branch
			// above.
			if (entity.Persistable) {
				var deleteButton = new GridDeleteButton(dataGrid.ControlBar, true);
				dataGrid.ControlBar.AddItem(deleteButton);
			}

			page.MainWidget = dataGrid;
			// Names are fixed once all widgets are in place, before the page is added to the
			// module.
			PageGeneratorUtil.FixElementNames(page);

			((IFolder) module).AddDocument(page, true, true);
		}

		/// <summary>
		/// A template grid gets a table filled by FillEditEntityTable, and its sort bar is filled
		/// through the grid's GridBaseSource.
		/// </summary>
		public static void GenerateTemplateGridContents(TemplateGrid templateGrid, IEntity entity) {
			Table table = new Table(templateGrid.Contents);
			templateGrid.Contents.Widget = table;
			PageGeneratorUtil.FillEditEntityTable(table, entity, false);

			var attrs = PageGeneratorUtil.GetAttributesToGenerate(entity);
			FillSortBar(templateGrid, attrs);
		}

		public static void GenerateListViewContents(ListView listView, IEntity entity) {
			Table table = new Table(listView);
			listView.Widget = table;
			PageGeneratorUtil.FillEditEntityTable(table, entity, false);

			var attrs = PageGeneratorUtil.GetAttributesToGenerate(entity);
			var source = listView.DataSource as ListViewSource;
			if (source != null) {
				FillSortBar(source.SortBar, attrs);
				// Search attributes are limited to those whose attribute type's runtime type is in
				// ListViewSource.AllowedSearchTypes.
				source.SetSearchAttributes(attrs.Where(a => ListViewSource.AllowedSearchTypes.Contains(a.Type.GetType())).Select(a => a.Identifier));
			}
		}

		public static void GenerateGridColumns(ColumnGrid columnGrid, IEntity entity) {
			var attrs = PageGeneratorUtil.GetAttributesToGenerate(entity);
			
			int originalColumnCount = columnGrid.Columns.Count;
			// Columns are swapped in two passes: new ones are appended first, then the original
			// ones are removed from the front, so the grid never has zero columns. Example: 3
			// columns and 2 attributes gives 5 columns after appending, then the first 3 are
			// removed, leaving the 2 new ones. With no attributes, Math.Max still appends one
			// blank column.
			for (int i = 0, c = Math.Max(1, attrs.Count); i < c; i++) {
				columnGrid.InsertNewColumn(columnGrid.Columns.Count);
			}
			for (int i = 0; i < originalColumnCount; i++) {
				columnGrid.Columns.RemoveAt(0);
			}

			// The loop bound is attrs.Count, so the single placeholder column for an entity
			// without attributes keeps no attribute path or caption.
			for (int i = 0; i < attrs.Count; i++) {
				GridColumn gridColumn = columnGrid.Columns[i];
				gridColumn.AttributePath = new AttributePath(attrs[i]);
				string caption = attrs[i].Name.DeCamelCase();
				gridColumn.CaptionText.SetEnglishAndDefault(caption);
			}

			FillSortBar(columnGrid, attrs);
			ColumnContainerUtil.ResetWidths(columnGrid);
		}

		/// <summary>
		/// Grids whose data source is not a GridBaseSource have no sort bar here and are skipped.
		/// </summary>
		private static void FillSortBar(Grid grid, List<IAttr> attrs) {
			GridBaseSource gridSource = grid.DataSource as GridBaseSource;
			if (gridSource == null) {
				return;
			}

			GridSortBar sortBar = gridSource.SortBar;
			FillSortBar(sortBar, attrs);
		}

		private static void FillSortBar(GridSortBar sortBar, List<IAttr> attrs) {
			// Existing sort items are always cleared. A single ascending item on the first
			// attribute is added only when there is at least one attribute.
			sortBar.DbSortItems.Clear();
			if (attrs.Count > 0) {
				sortBar.AddSortItem(new GridSortItem(sortBar, new AttributePath(attrs[0]), SortDirection.Ascending));
			}
		}

		public static void GenerateGridSearchFields(GridBaseSource source, IEntity entity) {
			SearchBar searchBar = source.SearchBar;
			// A source without a search bar gets no search fields.
			if (searchBar == null) {
				return;
			}
			searchBar.ClearButtons();

			var attrsToGenerate = PageGeneratorUtil.GetAttributesToGenerate(entity);
			foreach (var attribute in attrsToGenerate) {
				SingleSearchField searchField;
				// Enumeration and boolean attributes get drop-down fields, and every other type
				// gets a comparison field.
				if (attribute.Type is EnumerationAttributeType || attribute.Type is BooleanAttributeType) {
					searchField = new DropDownSearchField(searchBar);
				} else {
					searchField = new ComparisonSearchField(searchBar);
				}

				searchField.CaptionText.SetEnglishAndDefault(attribute.Name.DeCamelCase());
				searchField.AttributePath = new AttributePath(attribute);
				searchBar.AddItem(searchField);
			}
		}

		public static void GenerateGridButtons(Grid grid) {
			GridControlBar controlBar = grid.ControlBar;
			controlBar.ClearButtons();

			// Reference set selectors get only Add and Remove buttons, then return.
			if (grid is ReferenceSetSelector) {
				DataGridAddButton addButton = new DataGridAddButton(controlBar, true);
				controlBar.AddItem(addButton);

				DataGridRemoveButton removeButton = new DataGridRemoveButton(controlBar, true);
				controlBar.AddItem(removeButton);
				return;
			}

			// Other grids get New, Edit (the default button) and Delete only with a database
			// source. Any other source leaves the control bar empty, since it was cleared above.
			if (grid.DataSource is DatabaseSource) {
				var newButton = new GridNewButton(controlBar, true);
				controlBar.AddItem(newButton);

				var editButton = new GridEditButton(controlBar, true);
				controlBar.AddItem(editButton);
				editButton.IsDefaultButton = true;

				var deleteButton = new GridDeleteButton(controlBar, true);
				controlBar.AddItem(deleteButton);
			}
		}
	}
}
