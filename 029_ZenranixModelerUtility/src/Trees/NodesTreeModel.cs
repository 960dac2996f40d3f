/*
 * Adapts Node trees to the Aga tree model: roots come from SetRootNodes and children from each
 * Node's GetChildren. A StructureChanged from any node it has handed out triggers a whole-tree
 * structure refresh.
 */
using System.Collections;
using System.Collections.Generic;
using Aga.Controls.Tree;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Utility.Trees
{
	class NodesTreeModel : TreeModelBase
	{
		private List<INode> rootNodes;
		/// <summary>
		/// Remembers nodes already hooked, so each node gets a single handler however often it is
		/// returned.
		/// </summary>
		private readonly HashSet<object> subscribedNodes = new HashSet<object>();

		public NodesTreeModel()
		{
			this.rootNodes = new List<INode>();
		}

		public void SetRootNodes(IEnumerable<INode> nodes)
		{
			this.rootNodes = new List<INode>(nodes);

			foreach (var node in this.rootNodes)
				if (subscribedNodes.Add(node))
					node.StructureChanged += (sender, e) => RaiseStructureChanged(null);
			RaiseStructureChanged(null);
		}

		public void Clear()
		{
			SetRootNodes(new List<Node>());
		}
		public override IEnumerable GetChildren(TreePath treePath)
		{
			if (treePath.IsEmpty())
				return rootNodes;

			// Casts to Node, so every node in a path must be a Node; a lazy node runs its loader
			// here on first expansion.
			var nodes = ((Node) treePath.LastNode).GetChildren();
			foreach (var node in nodes)
				if (subscribedNodes.Add(node))
					node.StructureChanged += (sender, e) => RaiseStructureChanged(null);
			
			return nodes;
		}
		public override bool IsLeaf(TreePath treePath)
		{
			return !((Node)treePath.LastNode).HasChildren();
		}
		public void RaiseStructureChanged(object nodeObject = null)
		{
			var args = nodeObject == null
				? new TreePathEventArgs()
				: new TreePathEventArgs(new TreePath(nodeObject));
			OnStructureChanged(args);
		}
	}
}
