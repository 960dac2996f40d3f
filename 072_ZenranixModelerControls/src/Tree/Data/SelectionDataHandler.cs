/*
 * Sets the Selected flag in node view states by walking the node tree recursively; it never
 * touches UI controls. Three methods rewrite the flag across a whole tree: from an initial
 * element, by clearing, or by picking one leaf. The fourth only flips the flags of two given node
 * sets. The recursion skips the children of unexpanded lazy nodes, so those children are not
 * loaded and keep whatever flag they had.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree.Data
{
    // This class uses INode and therefore only deals with data and not with the actual UI.
    internal class SelectionDataHandler<TElement> where TElement : class
    {
        public void InitializeSelection(IEnumerable<INode<TElement>> nodes, [CanBeNull] TElement initiallySelectedElement)
        {
            foreach (var node in nodes)
            {
                // Reference equality: an element that is equal by Equals but is a different
                // instance stays unselected, and a null element selects only nodes whose Object is
                // null.
                node.ViewState.Selected = ReferenceEquals(initiallySelectedElement, node.Object); 
                if (!node.IsUnexpandedLazyNode() && node.HasChildren())
                {
                    InitializeSelection(node.GetChildNodes(), initiallySelectedElement);
                }
            }
        }
        
        public void ClearSelection(IEnumerable<INode<TElement>> nodes)
        {
            foreach (var node in nodes)
            {
                node.ViewState.Selected = false; 
                if (!node.IsUnexpandedLazyNode() && node.HasChildren())
                {
                    ClearSelection(node.GetChildNodes());
                }
            }
        }

        public void SelectFirstLeafNode(IEnumerable<INode<TElement>> nodes, [CanBeNull] INode<TElement> firstLeafNode)
        {
            // A null leaf returns before any change, so the existing selection stays as it was
            // instead of being cleared.
            if (firstLeafNode == null)
            {
                return;
            }

            foreach (var node in nodes)
            {
                node.ViewState.Selected = node == firstLeafNode; 
                if (!node.IsUnexpandedLazyNode() && node.HasChildren())
                {
                    SelectFirstLeafNode(node.GetChildNodes(), firstLeafNode);
                }
            }
        }
        
        public void SetNodeStateSelection(
            [CanBeNull] IEnumerable<INode<TElement>> oldSelection,
            [CanBeNull] IEnumerable<INode<TElement>> newSelection)
        {
            // Old flags are cleared before new ones are set, so a node in both sets ends up
            // selected.
            if (oldSelection != null)
            {
                oldSelection.ForEach(node => node.ViewState.Selected = false);
            }

            if (newSelection != null)
            {
                newSelection.ForEach(node => node.ViewState.Selected = true);
            }
        }
    }
}
