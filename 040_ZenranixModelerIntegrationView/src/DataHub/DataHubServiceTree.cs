/*
 * Shows a service's entities as a tree in a single column of custom cells, given the data hub tree
 * style.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Theming;
using SysImage = System.Drawing.Image;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	public class DataHubServiceTree : Tree<EntitySourceInfo>
	{
		public DataHubServiceTree(Controls.Tree.TreeViewModel<EntitySourceInfo> viewModel)
			: base(viewModel)
		{
			TreeControl.Style = "DataHubServiceTreeStyle";
			Style = "DataHubServiceTreeStyle";
		}

		/// <summary>
		/// Exactly one column is yielded, so every row is drawn by DataHubServiceTreeColumn.
		/// </summary>
		protected override IEnumerable<ITreeColumn> GetColumns()
		{
			yield return new DataHubServiceTreeColumn();
		}
	}
}
