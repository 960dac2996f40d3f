/*
 * Converts each grid's old sort bar into the document-template sort bar. Convert selects grids
 * whose OldSortBar is set and hands each one to FromGridSortBar, which builds the new bar owned by
 * that grid. The result replaces the grid's SortBar.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Grids;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Grids.Common.SortBars;

namespace Zenranix.Modeler.DocumentTemplates
{
	internal class MxDataGridSortBarConversion : IOneTimeConversion
	{
		public string Name
		{
			get
			{
				return "MxDataGridSortBarConversion";
			}
		}

		/// <summary>
		/// Copies every entry of DbSortItems in order into a new sort bar owned by container.
		/// </summary>
		private static DocGridSortBar FromGridSortBar(GridSortBarBase gridSortBar, IEntityPathContainer container)
		{
			DocGridSortBar result = new DocGridSortBar(container);
			foreach (GridSortItemBase current in gridSortBar.DbSortItems)
			{
				AttributePath attributePath = current.AttributePath;
				EntityPath entityPath = attributePath.EntityPath;
				// Stays null for any path that is neither a RootEntityPath nor a StepsEntityPath,
				// so the copied item then gets a null entity path.
				EntityPath entityPath2 = null;
				RootEntityPath rootEntityPath = entityPath as RootEntityPath;
				if (rootEntityPath != null)
				{
					// Builds a new path object from the endpoint rather than reusing the old one.
					entityPath2 = new RootEntityPath(rootEntityPath.EndPointId);
				}
				else
				{
					StepsEntityPath stepsEntityPath = entityPath as StepsEntityPath;
					if (stepsEntityPath != null)
					{
						entityPath2 = new StepsEntityPath(((StepsEntityPath)entityPath).Steps);
					}
				}
				// The new item's ID comes from GuidUtil.Create on the old item's ID and a fixed
				// string.
				result.AddSortItem(new DocGridSortItem(result, new AttributePath(entityPath2, attributePath.AttributeId), current.SortDirection)
				{
					ID = GuidUtil.Create(current.ID, "TheNewMe")
				});
			}
			return result;
		}

		public void Convert(IProject project, ConversionMode mode)
		{
			// Grids without an OldSortBar are skipped and keep their current SortBar.
			IEnumerable<MxGrid> grids = project.GetAllStorageObjects<MxGrid>().Where(delegate(MxGrid grid)
			{
				return grid.OldSortBar != null;
			});
			foreach (MxGrid mxGrid in grids)
			{
				// Replaces any SortBar the grid already had.
				mxGrid.SortBar = MxDataGridSortBarConversion.FromGridSortBar(mxGrid.OldSortBar, mxGrid);
			}
		}
	}
}
