/*
 * Fills a grid widget with generated content for an entity. GenerateContents runs the steps in
 * order: it rebuilds the control bar, then the search fields if the data source supports grid
 * search, then either columns for a column grid or a viewer layout for a template grid. Each step
 * replaces what the grid held before instead of merging with it. Both content paths finish by
 * clearing the sort bar of a sortable data source.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.XPath;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SearchButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.ComparisonSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.DropDownSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.SingleSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.PageGeneration
{
	public static class GridGenerator
	{
		public static void GenerateContents(Grid grid, IEntity entity, string languageCode)
		{
			GenerateControlBar(grid, languageCode);
			// Data sources without grid search keep whatever search bar they have; only the shared
			// control bar step always runs.
			IHaveGridSearch dataSourceWithSearch = grid.DataSource as IHaveGridSearch;
			if (dataSourceWithSearch != null)
				GenerateGridSearchFields(dataSourceWithSearch, entity, languageCode);
			ColumnGrid columnGrid = grid as ColumnGrid;
			if (columnGrid != null)
				GenerateGridColumns(columnGrid, entity, languageCode);
			TemplateGrid templateGrid = grid as TemplateGrid;
			if (templateGrid != null)
				GenerateTemplateGridContents(templateGrid, entity, languageCode);
		}

		public static void GenerateTemplateGridContents(TemplateGrid templateGrid, IEntity entity, string languageCode)
		{
			// The template's Contents acts as both the parent and the widget list that receives
			// the generated read-only view.
			DataViewGenerator.GenerateEntityViewer(entity, templateGrid.Contents, templateGrid.Contents.Widgets, languageCode);
			ClearSortBar(templateGrid);
		}

		public static void GenerateGridColumns(ColumnGrid columnGrid, IEntity entity, string languageCode)
		{
			List<IAttr> columnAttributes = PageGeneratorUtil.GetAttributesToGenerate(entity, columnGrid);
			int existingColumnCount = columnGrid.Columns.Count;
			// New columns are appended before the old ones are removed, so the column list never
			// becomes empty along the way. At least one is added, so with zero attributes the grid
			// ends up with a single column that has no attribute path.
			for (int i = 0, n = Math.Max(1, columnAttributes.Count); i < n; i++)
				columnGrid.InsertNewColumn(columnGrid.Columns.Count, languageCode);
			// Removing index 0 existingColumnCount times drops exactly the old columns. For
			// example, 3 old columns and 2 attributes grow the list to 5, and the loop then leaves
			// the 2 new ones.
			for (int i = 0; i < existingColumnCount; i++)
				columnGrid.Columns.RemoveAt(0);
			// This relies on the survivors being exactly the new columns in attribute order. In
			// the zero-attribute case nothing is assigned.
			for (int i = 0; i < columnAttributes.Count; i++)
				columnGrid.Columns[i].SetAttributePathAndUpdateLabel(new AttributePath(columnAttributes[i]), languageCode);
			ClearSortBar(columnGrid);
			ColumnContainerUtil.ResetWidths(columnGrid);
		}

		/// <summary>
		/// Only SortableEntityPathSource data sources have a sort bar; for any other source this
		/// does nothing. Clearing it stops sort entries from the earlier content from carrying
		/// over.
		/// </summary>
		private static void ClearSortBar(Grid grid)
		{
			(grid.DataSource as SortableEntityPathSource)?.SortBar.Clear();
		}

		public static void GenerateGridSearchFields(IHaveGridSearch source, IEntity entity, string languageCode)
		{
			SearchBar searchBar = source.Search;
			// A None search bar is left as it is, existing items included, rather than being
			// cleared.
			if (searchBar.Type == SearchBarTypeEnum.None)
				return;

			searchBar.ClearItems();
			foreach (IAttr attr in PageGeneratorUtil.GetAttributesToGenerate(entity, source))
			{
				// Enumeration and boolean attributes have a small fixed set of values, so they get
				// a drop-down. Every other attribute type gets a comparison field.
				bool matchAs = (attr.Type is EnumerationAttributeType || attr.Type is BooleanAttributeType);
				SingleSearchField searchField = matchAs
					? new DropDownSearchField(searchBar, languageCode)
					: new ComparisonSearchField(searchBar, languageCode);
				// The field is built with the search bar as its parent but only becomes part of it
				// through AddItem.
				searchField.SetAttributePathAndUpdateLabel(new AttributePath(attr), languageCode);
				searchBar.AddItem(searchField);
			}
		}

		public static void GenerateControlBar(Grid grid, string languageCode)
		{
			GridControlBar controlBar = grid.ControlBar;
			// All earlier buttons are discarded, including any that were added by hand.
			controlBar.ClearItems();

			if (grid.NeedsSearchButton)
				controlBar.AddItem(new GridSearchButton(controlBar, languageCode));

			// Capabilities come from the grid's own Entity, not from an entity argument. Reference
			// set selectors get add and remove buttons; other grids get buttons only with an XPath
			// data source.
			if (grid is ReferenceSetSelector)
			{
				if (grid.Entity.Capabilities.CanCreate.Successful)
					controlBar.AddItem(new DataGridAddButton(controlBar, languageCode));
				if (grid.Entity.Capabilities.CanBeDeleted.Successful)
					controlBar.AddItem(new DataGridRemoveButton(controlBar, languageCode));
			}
			else
			{
				// Grids that are not selectors and use any other data source end up with at most
				// the search button.
				GridXPathSource xPathSource = grid.DataSource as GridXPathSource;
				if (xPathSource != null)
				{
					if (grid.Entity.Capabilities.CanCreate.Successful)
						controlBar.AddItem(new GridNewButton(controlBar, languageCode));

					// The open-page action has no target page, and the entity's write capability
					// is passed through to the button.
					GridActionButton viewButton = GridActionButton.ForOpenPageAction(controlBar, null, grid.Entity.Capabilities.CanWrite.Successful, languageCode);
					controlBar.AddItem(viewButton);
					// The view button is the only one marked as the default.
					viewButton.IsDefaultButton = true;

					if (grid.Entity.Capabilities.CanBeDeleted.Successful)
						controlBar.AddItem(GridActionButton.ForDeleteAction(controlBar, languageCode));
				}
			}

			// Countable entities show the paging bar with a total count. For the rest it is turned
			// off entirely.
			grid.ShowPagingBar = grid.Entity.Capabilities.IsCountable
				? ShowPagingBarType.YesWithTotalCount
				: ShowPagingBarType.No;
		}
	}
}
