namespace Zenranix.Modeler.Integration;

using System;
using System.Collections.Generic;
using System.Linq;
using Controls.Tree;

/// <summary>
/// Builds tree nodes for source elements, eagerly down to the given limits and lazily below them.
/// </summary>
public static class TreeBuilder<TSource, TNode>
    where TSource : class
    where TNode : Node<TSource>
{
    /// <summary>
    /// Generates nodes with the specified elements as root-level nodes.
    /// Note that this function, whenever possible, performs a BREADTH-FIRST BUILD! It doesn't completely follow
    /// the requested, allowed limits, but DOES enforce depth limits for lazy loading (i.e. creating a child in
    /// that case).
    /// This is useful for obtaining the best search results - resulting in the highest chance of finding the node containing
    /// the target.
    /// </summary>
    /// <param name="currentLevelElements">The elements to create nodes for.</param>
    /// <param name="currentDepth">You may use this to pass information about the root of the current level. For example,
    /// if the nodes in the current level are to be part of an existing tree, you will want to pass in the depth of the parent
    /// system.</param>
    /// <param name="allowedNonLazyNodes">The amount of nodes that are allowed to be generated "above" the depth in the tree
    /// (i.e. the amount of ancestors that should not be lazy loaded). Set it to 0 to immediately start performing lazy
    /// loading of children at this level.</param>
    /// <param name="createNode">A function that, when called, creates a node for a given TSource element.
    /// </param>
    public static IEnumerable<TNode> CreateNodes(IEnumerable<TSource> currentLevelElements,
                                                 int currentDepth,                                                             
                                                 int allowedNonLazyNodes,
                                                 Func<TSource, int, TNode> createNode,
                                                 Func<TSource, IEnumerable<TSource>> getChildren,
                                                 int maxNonLazyDepth)
    {
        int nodesCreated = 0;
        // The first depth whose nodes are still built eagerly. It moves one level down when the
        // first node of that depth is dequeued. With currentDepth 0 and maxNonLazyDepth 1, roots
        // and their children are built, and grandchildren become lazy.
        int allowedUntilLazyDepth = currentDepth + 1;
        List<TNode> rootNodes = new List<TNode>();

        // A FIFO queue keeps the build breadth-first, so every root is created before any child.
        // Empty input returns an empty list.
        Queue<NodeSeed> nodesToCreateChildrenFor = new Queue<NodeSeed>();
        foreach (var el in currentLevelElements)
        {
            nodesToCreateChildrenFor.Enqueue(new NodeSeed(From: el,
                                                          Parent: null,
                                                          Depth: currentDepth));
        }

        while (nodesToCreateChildrenFor.Count > 0)
        {
            (TSource from, TNode? parent, int depth) = nodesToCreateChildrenFor.Dequeue();
            var node = createNode(from, depth);
            parent?.Add(node);
            // Only seeds at the starting depth have no parent, so these are the nodes returned.
            if (depth == currentDepth)
            {
                rootNodes.Add(node);
            }

            nodesCreated++;

            if (depth == allowedUntilLazyDepth)
            {
                allowedUntilLazyDepth++;
            }

            var children = getChildren(from);

            // The node count is checked only when enqueuing children, so children already queued
            // are still built. With a limit of 3 and two roots of five children each, all ten
            // children are created.
            if (allowedUntilLazyDepth <= maxNonLazyDepth &&
                nodesCreated <= allowedNonLazyNodes)
            {
                foreach (var c in children)
                {
                    nodesToCreateChildrenFor.Enqueue(new NodeSeed(From: c,
                                                                  Parent: node,
                                                                  Depth: allowedUntilLazyDepth));
                }
            }
            else
            {
                // Lazy nodes for all remaining children
                int depthForLazyNodes = allowedUntilLazyDepth;
                // Passing 0 allowed nodes means each expansion builds one level only, and every
                // new node is lazy again.
                node.MakeLazy(() => CreateNodes(children,
                                                depthForLazyNodes,
                                                0,
                                                createNode,
                                                getChildren,
                                                maxNonLazyDepth).Cast<INode>().ToList());
            }
        }

        return rootNodes;
    }

    private record NodeSeed(TSource From, TNode? Parent, int Depth);
}
