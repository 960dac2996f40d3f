/*
 * Filters a tree of nodes by whether each label contains the filter text, ignoring case, and
 * records the result in each node's view-state visibility. A matching node shows itself and its
 * whole loaded subtree. A non-matching node stays visible only if a descendant matches. Unexpanded
 * lazy nodes are judged by their own label, since their children are not walked. Blank filter text
 * counts as no filter, so every visited node becomes visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Tree.Data
{
    internal class FilteringDataHandler<TElement>
        where TElement : class
    {
        public bool HasFilterText([CanBeNull] string text)
        {
            return !String.IsNullOrWhiteSpace(text);
        }

        /// <summary>
        /// Whether the filter really changed; blank texts all count as no filter.
        /// </summary>
        public bool FilterTextChanged([CanBeNull] string oldText, [CanBeNull] string newText)
        {
            // Example: an old text of null and a new text of "  " both map to empty, so no change
            // is reported.
            var oldFilter = HasFilterText(oldText) ? oldText : string.Empty;
            var newFilter = HasFilterText(newText) ? newText : string.Empty;
            return oldFilter != newFilter;
        }

        public void FilterNodes([CanBeNull] IEnumerable<INode<TElement>> _nodes, [CanBeNull] string text)
        {
            // Trimming lets " abc " match the same labels as "abc"; null stays null and counts as
            // no filter.
            text = text?.Trim();
            bool hasFilterText = HasFilterText(text);

            FilterNodesRecursive(_nodes);

            void FilterNodesRecursive(IEnumerable<INode<TElement>> nodes)
            {
                if (nodes == null)
                {
                    return;
                }

                foreach (var node in nodes)
                {
                    bool matches = !hasFilterText || node.Label.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;

                    if (node.IsUnexpandedLazyNode())
                    {
                        node.ViewState.Visible = matches;
                        continue;
                    }

                    if (matches)
                    {
                        node.ViewState.Visible = true;
                        IncludeAllChildNodes(node.GetChildNodes());
                        continue;
                    }

                    var childNodes = node.GetChildNodes();
                    // Children must be filtered first, because the parent's visibility is read
                    // from their results just below.
                    FilterNodesRecursive(childNodes);

                    node.ViewState.Visible = childNodes.Any(n => n.ViewState.Visible);
                }
            }
        }

        /// <summary>
        /// Shows every descendant of a matched node whatever the text, but does not descend below
        /// unexpanded lazy nodes.
        /// </summary>
        private static void IncludeAllChildNodes([NotNull] IEnumerable<INode<TElement>>childNodes)
        {
            foreach (var node in childNodes)
            {
                node.ViewState.Visible = true;
                if (!node.IsUnexpandedLazyNode())
                {
                    IncludeAllChildNodes(node.GetChildNodes());
                }
            }
        }
    }
}
