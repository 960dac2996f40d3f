/*
 * Eagerly expands lazily loaded tree nodes down to a depth limit by recursing through child nodes.
 * One visited set, keyed by each node's Object, is shared across the whole walk, so an element
 * reached twice is expanded only once.
 */
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
    public static class NodeExtensions
    {
        public static void LoadLazyChildren<T>(this INode<T> node, int maxDepth) where T : class
        {
            DoLoadLazyChildren(node, maxDepth, new HashSet<object>());
        }

        private static void DoLoadLazyChildren<T>(INode<T> node, int maxDepth, ISet<object> visitedNodes) where T : class
        {
            if (visitedNodes.Contains(node.Object))
            {
                return;
            }

            var nodes = node.GetChildNodes();
            visitedNodes.Add(node.Object);
            // maxDepth counts levels of GetChildNodes calls: with 2, the root and each of its
            // children are expanded, but the grandchildren are not.
            if (maxDepth > 1)
            {
                nodes.ForEach(c => DoLoadLazyChildren(c, maxDepth - 1, visitedNodes));
            }
        }
    }
}
