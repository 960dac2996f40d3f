/*
 * For each grid control bar whose container's data source has a foldable search bar, either open
 * or closed, moves the legacy OldSearchButton into the bar's item list as a normal item.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Conversions
{
	class SearchButtonToNormalButtonConversion : OneTimeConversionBase
	{
		public override string Name => "SearchButtonToNormalButtonConversion";

		public override void Convert(IProject project)
		{
			var controlBars = project.GetAllStorageObjects<GridControlBar>();

			foreach (var controlBar in controlBars)
			{
				// Both patterns bind the same object, so `grid` is just the data source viewed as
				// IHaveGridSearch.
				if (controlBar.Container.DataSource is IHaveGridSearch dataSource
					&& dataSource is IHaveGridSearch grid
					&& (grid.Search.Type == SearchBarTypeEnum.FoldableOpen || grid.Search.Type == SearchBarTypeEnum.FoldableClosed))
				{
					// The button goes in at index 0, ahead of the existing items, and clearing
					// OldSearchButton afterwards leaves it reachable only through the item list.
					controlBar.InsertItem(0, controlBar.OldSearchButton);
					controlBar.OldSearchButton = null;
				}
			}
		}
	}
}
