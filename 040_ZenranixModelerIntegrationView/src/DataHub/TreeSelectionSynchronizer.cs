using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DataHub.Catalog;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	/// <summary>
	/// Keeps one selection across the entity trees of the listed services: selecting in one tree
	/// clears the selection of the others. Synchronize replaces the trees that are followed.
	/// </summary>
	internal class TreeSelectionSynchronizer
	{
		private readonly List<Controls.Tree.TreeViewModel<EntitySourceInfo>> trees = new List<Controls.Tree.TreeViewModel<EntitySourceInfo>>();

		public void Synchronize(IEnumerable<IDataHubServiceViewModel> serviceViewModels)
		{
			foreach (var tree in trees)
				tree.SelectionChanged -= OnSelectionChanged;
			trees.Clear();

			trees.AddRange(serviceViewModels.Select(s => s.TreeViewModel));
			foreach (var tree in trees)
				tree.SelectionChanged += OnSelectionChanged;
		}

		private void OnSelectionChanged(object sender, IEnumerable<INode<EntitySourceInfo>> selectedNodes)
		{
			if (!selectedNodes.Any())
				return;

			foreach (var tree in trees.Where(t => t != sender && t.SelectedNodes.Any()))
				tree.SelectedElement = null;
		}
	}
}
