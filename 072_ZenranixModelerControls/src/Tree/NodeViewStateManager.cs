using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Tree.Data;

namespace Zenranix.Modeler.Controls.Tree
{
	/// <summary>
	/// Responsible for persisting view state for nodes, especially updating node ViewStates in case the tree structure is changed.
	/// </summary>
	internal class NodeViewStateManager<TElement> where TElement : class
	{
		/// <summary>
		/// Handler that takes care of Expanding and Collapsing the nodes in the view. Also saves the states for the nodes.
		/// </summary>
		internal ExpansionDataHandler<TElement> Expansion { get; } = new ExpansionDataHandler<TElement>();

		/// <summary>
		/// Handler that takes care of selecting and saving selection state for the nodes.
		/// </summary>
		internal SelectionDataHandler<TElement> Selection { get; } = new SelectionDataHandler<TElement>();

		/// <summary>
		/// Handler that takes care of filtering the nodes, and showing / hiding them based on the filter.
		/// </summary>
		internal FilteringDataHandler<TElement> Filtering { get; } = new FilteringDataHandler<TElement>();

		/// <summary>
		/// There are no old nodes here, so view state is not carried over and only the filter is
		/// applied.
		/// </summary>
		public void UpdateNodesState([CanBeNull] IEnumerable<INode<TElement>> nodes, [CanBeNull] string oldFilterText, [CanBeNull] string newFilterText)
		{
			UpdateNodesState(null, nodes, oldFilterText, newFilterText);
		}

		/// <summary>
		/// The filter text is passed as both old and new, so no filter change is seen and selection
		/// and expansion are left alone.
		/// </summary>
		public void UpdateNodesState([CanBeNull] IEnumerable<INode<TElement>> oldNodes, [CanBeNull] IEnumerable<INode<TElement>> newNodes, [CanBeNull] string filterText)
		{
			UpdateNodesState(oldNodes, newNodes, filterText, filterText);
		}

		private void UpdateNodesState([CanBeNull] IEnumerable<INode<TElement>> oldNodes, [CanBeNull] IEnumerable<INode<TElement>> newNodes, [CanBeNull] string oldFilterText, [CanBeNull] string newFilterText)
		{
			// A null node set means there is nothing to rebuild. Note that this returns before any
			// filtering runs.
			if (newNodes == null)
			{
				return;
			}
			
			// The nodes are materialised once because they are walked several times below.
			var newNodesArray = newNodes as INode<TElement>[] ?? newNodes.ToArray();
			// Old state must be copied before filtering so that filtering works on the restored
			// ViewState.
			DoKeepViewState(oldNodes as List<INode<TElement>> ?? oldNodes?.ToList(), newNodesArray);

			Filtering.FilterNodes(newNodesArray, newFilterText);

			// Selection and expansion are only reset when the filter text changes, so a plain
			// rebuild keeps what the user set.
			if (Filtering.FilterTextChanged(oldFilterText, newFilterText))
			{
				// An empty array means that clearing the filter expands nothing on account of
				// matches.
				INode<TElement>[] filteredNodes = new INode<TElement>[0];
				if (Filtering.HasFilterText(newFilterText))
				{
					filteredNodes = SelectManyLeafNodesFlatten(newNodesArray).ToArray();
					var firstLeaf = filteredNodes.FirstOrDefault();
					// Picks the first visible leaf in depth-first order, or null if none matches.
					Selection.SelectFirstLeafNode(newNodesArray, firstLeaf);
				}
				Expansion.ExpandRequiredNodes(newNodesArray, filteredNodes);
			}
		}

		/// <summary>
		/// Sets the view state of the newNodes same as their equivalent oldNodes, recursively.
		/// </summary>
		private static void DoKeepViewState(
			[CanBeNull] IReadOnlyCollection<INode<TElement>> oldNodes,
			[NotNull] IEnumerable<INode<TElement>> newNodes)
		{
			if (oldNodes == null)
			{
				return;
			}

			foreach (var newNode in newNodes)
			{
				// Each new node takes the first equivalent old node. Unmatched new nodes keep
				// their own state and are not descended into.
				var equivOldNode = oldNodes.FirstOrDefault(newNode.IsEquivalent);
				if (equivOldNode != null)
				{
					newNode.ViewState = equivOldNode.ViewState;
				}

				if (equivOldNode == null)
				{
					continue;
				}

				// The walk stops at an unexpanded lazy node on either side, which avoids loading
				// its children just to copy state.
				if (equivOldNode.IsLazy && !equivOldNode.IsExpandedLazyNode())
				{
					continue;
				}

				if (newNode.IsLazy && !newNode.IsExpandedLazyNode())
				{
					continue;
				}

				DoKeepViewState(equivOldNode.GetChildNodes()?.ToArray(), newNode.GetChildNodes());
			}
		}

		/// <summary>
		/// Returns all child nodes that do not have child nodes, recursively, when they match the current filter.
		/// </summary>
		[NotNull]
		private static IEnumerable<INode<TElement>> SelectManyLeafNodesFlatten([NotNull] IEnumerable<INode<TElement>> nodes)
		{
			foreach (var node in nodes.Where(n => n.ViewState.Visible))
			{
				// An unexpanded lazy node counts as a leaf so that it is not loaded. So does a
				// node whose children are all hidden.
				if (node.IsUnexpandedLazyNode() || !node.GetChildNodes().Any(n => n.ViewState.Visible))
				{
					yield return node;
				}
				else
				{
					foreach (var leafOfNode in SelectManyLeafNodesFlatten(node.GetChildNodes()))
					{
						yield return leafOfNode;
					}
				}
			}
		}
	}
}
