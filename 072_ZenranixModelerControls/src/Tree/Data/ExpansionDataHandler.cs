using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree.Data
{
    internal class ExpansionDataHandler<TElement> where TElement : class
    {
        /// <summary>
        /// Trees with fewer leaf nodes than this are fully expanded, e.g. 24 leaves expands all and
        /// 25 does not.
        /// </summary>
        private const int EXPAND_THRESHOLD = 25;

        /// <summary>
        /// Walks upward from the item itself, expanding it and each ancestor until the parent is no
        /// longer a TreeGridItem.
        /// </summary>
        public void ExpandParentItems([CanBeNull] ITreeGridItem item)
        {
            while (item is TreeGridItem parent)
            {
                item.SetExpanded<TElement>(true);
                item = parent.Parent;
            }
        }

        /// <summary>
        /// The steps only ever add expansion after the initial collapse, so a later step cannot
        /// undo an earlier one.
        /// </summary>
        public void ExpandRequiredNodes(IReadOnlyCollection<INode<TElement>> nodes, IEnumerable<INode<TElement>> leafNodes)
        {
            // Collapse everything
            SetExpandedRecursively(nodes, false);
            
            // If there is a single visible root node, only then expand
            ExpandSingleRootNode(nodes);

            // If everything can be represented in couple of rows, just show it
            ExpandSufficientlySmallTree(nodes, leafNodes);

            // At at least all parents leading to a selection should get expanded
            ExpandAllParentsOfSelectedNodes(nodes);
        }

        public void ExpandCollapseRecursively([NotNull] TreeGridItemCollection items, bool expand)
        {
            SetExpandedRecursively(items, expand);

            // If items only contains one item after collapsing, expanding one level might be usefull
            if (!expand && items.Count == 1)
            {
                items.Single().SetExpanded<TElement>(true);
            }
        }

        private static void SetExpandedRecursively([NotNull] TreeGridItemCollection items, bool expand)
        {
            void ExpandCollapseAll(TreeGridItemCollection _items)
            {
                // Unexpanded lazy items are skipped along with their subtrees, so expanding never
                // forces children to load.
                foreach (var item in _items.Where(i => !i.GetNode<TElement>().IsUnexpandedLazyNode()))
                {
                    item.SetExpanded<TElement>(expand);
                    ExpandCollapseAll(((TreeGridItem)item).Children);
                }
            }

            ExpandCollapseAll(items);
        }

        internal void ExpandSingleRootNode(IEnumerable<INode<TElement>> nodes)
        {
            // Only visible roots count. Hidden roots do not prevent a single visible root from
            // being expanded.
            var rootNodes = nodes.Where(n => n.ViewState.Visible).ToArray();
            if (rootNodes.Length == 1)
            {
                var rootNode = rootNodes.Single();

                // If the node is un-expanded, we need to get the child nodes (first) to have a correct logic expanded state
                if (rootNode.IsUnexpandedLazyNode())
                {
                    // The children are fetched first so that HasChildren reflects real data
                    // instead of an unloaded state.
                    rootNode.GetChildNodes();
                }

                // If the tree has a single root node without children, do not expand it
                rootNode.ViewState.UserExpanded = rootNode.HasChildren();
            }
        }
        
        private static void ExpandSufficientlySmallTree(
            IReadOnlyCollection<INode<TElement>> nodes,
            IEnumerable<INode<TElement>> leafNodes,
            int expandThreshold = EXPAND_THRESHOLD)
        {
            int leafNodeCount = leafNodes.Count();

            // For a tree below a certain size, expand whole tree
            if (leafNodeCount == 0 || leafNodeCount >= expandThreshold)
            {
                return;
            }

            SetExpandedRecursively(nodes, true);
        }

        internal void ExpandAllParentsOfSelectedNodes(IEnumerable<INode<TElement>> nodes)
        {
            foreach (var node in nodes.Where(n => n.ViewState.Visible))
            {
                // An unexpanded lazy node wont have any children in the data anyway, so no need to find them
                if (node.IsUnexpandedLazyNode())
                {
                    continue;
                }
                
                // Children are handled first, so an expansion deep in the tree spreads up to every
                // ancestor.
                ExpandAllParentsOfSelectedNodes(node.GetChildNodes());
                // An existing expansion is kept. A node expands if any visible child is selected
                // or expanded.
                node.ViewState.UserExpanded = node.ViewState.UserExpanded
                                               || node.GetChildNodes().Where(child => child.ViewState.Visible)
                                                   .Any(child => child.ViewState.Selected || child.ViewState.UserExpanded);
            }
        }

        private static void SetExpandedRecursively(IReadOnlyCollection<INode<TElement>> nodes, bool expanded)
        {
            void SetNodeExpanded(INode<TElement> node)
            {
                // A lazy node is either expanded or not, but never expanded without having any childnodes.
                if (node.IsUnexpandedLazyNode())
                {
                    node.ViewState.UserExpanded = false;
                    return;
                }

                // A node without children is never marked expanded, even when expanding.
                bool logicExpanded = expanded && node.HasChildren();
                node.ViewState.UserExpanded = logicExpanded;
                // Hidden children and their subtrees keep their previous state.
                node.GetChildNodes().Where(n => n.ViewState.Visible).ForEach(SetNodeExpanded);
            }

            if (nodes == null)
            {
                return;
            }
            
            nodes.Where(n => n.ViewState.Visible).ForEach(SetNodeExpanded);
        }
    }
}
