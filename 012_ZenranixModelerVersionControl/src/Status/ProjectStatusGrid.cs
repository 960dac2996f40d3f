/*
 * Grid of project status items that allows multiple selection. Rows come from the retriever's
 * GetStatusItems, which is passed as a method group, so the retriever is asked for rows whenever
 * the base grid loads them.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Grids;
using System;

namespace Zenranix.Modeler.VersionControl.Status
{
	public class ProjectStatusGrid : Grid<ProjectStatusItem>
	{
		public ProjectStatusGrid(IProjectStatusRetriever projectStatusRetriever)
			: base(projectStatusRetriever.GetStatusItems, InitEtoGrid)
		{
			this.AllowMultipleSelection = true;
		}

		/// <summary>
		/// Six columns are set up. The two icon columns sort by text: the first by the status
		/// caption, the second by the unit's type description followed by its name in single
		/// quotes. Only the Details column is not fixed width.
		/// </summary>
		static void InitEtoGrid(IEtoGridConfig<ProjectStatusItem> config)
		{
			config.AddIconColumn(s => s.EtoStatusIcon).SortableBy(s => EnumUtil.GetCaption(s.Status));
			config.AddTextColumn("Status", 110, s => EnumUtil.GetCaption(s.Status)).FixedWidth(true).Sortable(true);
			config.AddIconColumn(s => s.UnitEtoIcon).SortableBy(s => Description.Type(s.UnitType) + " '" + s.UnitName + "'");
			config.AddTextColumn("Item", 250, s => s.ItemText).FixedWidth(true).Sortable(true);
			config.AddTextColumn("Module", 200, s => s.ModuleName).FixedWidth(true).Sortable(true);
			config.AddTextColumn("Details", 110, s => s.Details).FixedWidth(false).Sortable(true);
		}
	}
}
