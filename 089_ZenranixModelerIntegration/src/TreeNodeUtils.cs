/*
 * Searches, merges and filters trees of Controls.Tree nodes. FindFirstNode and FindLastNode walk
 * nodes depth-first, each node before its descendants, returning the first or last match.
 * MergeNodes copies container nodes from one tree into a list of nodes, reusing existing
 * containers with an equal Object and adding leaves whose Object is of type T. SelectNodes builds
 * a copied tree that keeps only matching leaves plus their ancestor paths, using InsertBranch to
 * graft each path onto the parts already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.Integration
{
    public static class TreeNodeUtils
    {
        static Zenranix.Modeler.Controls.Tree.INode FindFirstNode(this IEnumerable<Node> nodes, Predicate<Zenranix.Modeler.Controls.Tree.INode> match)
        {
            return FindFirstNodeHelper(nodes, match);
        }

        static Zenranix.Modeler.Controls.Tree.INode FindFirstNode(this IEnumerable<Zenranix.Modeler.Controls.Tree.INode> nodes, Predicate<Zenranix.Modeler.Controls.Tree.INode> match)
        {
            return FindFirstNodeHelper(nodes, match);
        }

        /// <summary>
        /// A node is tested before its children and the first match returns at once; for root A
        /// with children B and C, where A and C match, A is returned.
        /// </summary>
        static Zenranix.Modeler.Controls.Tree.INode FindFirstNodeHelper(IEnumerable<Zenranix.Modeler.Controls.Tree.INode> nodes, Predicate<Zenranix.Modeler.Controls.Tree.INode> match)
        {
            foreach (Zenranix.Modeler.Controls.Tree.INode node in nodes)
            {
                if (match(node))
                {
                    return node;
                }
                var subNode = FindFirstNode(node.GetChildren(), match);
                if (subNode != null)
                {
                    return subNode;
                }
            }
            return null;
        }

        static Zenranix.Modeler.Controls.Tree.INode FindLastNode(this IEnumerable<Node> nodes, Predicate<Zenranix.Modeler.Controls.Tree.INode> match)
        {
            return FindLastNodeHelper(nodes, match);
        }

        static Zenranix.Modeler.Controls.Tree.INode FindLastNode(this IEnumerable<Zenranix.Modeler.Controls.Tree.INode> nodes, Predicate<Zenranix.Modeler.Controls.Tree.INode> match)
        {
            return FindLastNodeHelper(nodes, match);
        }

        /// <summary>
        /// Every node is visited and a later match overwrites an earlier one; for A with children B
        /// and C, all matching, the result is C.
        /// </summary>
        static Zenranix.Modeler.Controls.Tree.INode FindLastNodeHelper(IEnumerable<Zenranix.Modeler.Controls.Tree.INode> nodes, Predicate<Zenranix.Modeler.Controls.Tree.INode> match)
        {
            Zenranix.Modeler.Controls.Tree.INode lastNode = null;
            foreach (Zenranix.Modeler.Controls.Tree.INode node in nodes)
            {
                if (match(node))
                {
                    lastNode = node;
                }
                var subNode = FindLastNode(node.GetChildren(), match);
                if (subNode != null)
                {
                    lastNode = subNode;
                }
            }
            return lastNode;
        }

        /// <summary>
        /// True when any node in the set, or any descendant, holds an Object of type T.
        /// </summary>
        static bool HasChildren<T>(this IEnumerable<Zenranix.Modeler.Controls.Tree.INode> nodes)
        {
            return FindFirstNode(nodes, n => n.Object is T) != null;
        }

        public static void MergeNodes<T>(this List<Node> nodes, IEnumerable<Zenranix.Modeler.Controls.Tree.INode> newNodes)
        {
            // A null parent marks the top level of the merge.
            MergeNodes<T>(null, newNodes, nodes);
        }

        static void MergeNodes<T>(Zenranix.Modeler.Controls.Tree.INode parent, IEnumerable<Zenranix.Modeler.Controls.Tree.INode> newNodes, List<Node> nodes)
        {
            foreach (var node in newNodes)
            {
                // A node is treated as a container only if its subtree holds some T object;
                // otherwise it is handled as a leaf and kept only when its own Object is a T.
                if (node.HasChildren(false) && HasChildren<T>(node.GetChildren()))
                {
                    // An existing container is reused when its Object is equal, or, for the
                    // "Marketplace modules" header, when the labels match; the last such node in
                    // walk order wins.
                    var parentNode = FindLastNode(nodes,
                        n => n.Object.Equals(node.Object) ||
                        (node.Label == "Marketplace modules" && n.Label == node.Label));
                    if (parentNode == null)
                    {
                        // The copy is made without children; they are merged into it by the
                        // recursive call below.
                        parentNode = new Node(node.Object, node.Label, node.Icon, node.IsDraggable, true, isHeader: node.IsHeader, preIcon: node.PreIcon);
                        Controls.Tree.INode foundNode = null;

                        // Folder, Module and MessageDefinition are tried in that order, attaching
                        // the new container under the node whose Object equals its Container; the
                        // first lookup that finds one wins.
                        var folder = parentNode.Object as Folder;
                        if (folder != null)
                        {
                            foundNode = FindFirstNode(nodes, n => n.Object.Equals(folder.Container));
                        }
                        if (foundNode == null)
                        {
                            var module = parentNode.Object as Module;
                            if (module != null)
                            {
                                foundNode = FindFirstNode(nodes, n => n.Object.Equals(module.Container));
                            }
                        }
                        if (foundNode == null)
                        {
                            var mdf = parentNode.Object as MessageDefinition;
                            if (mdf != null)
                            {
                                foundNode = FindFirstNode(nodes, n => n.Object.Equals(mdf.Container));
                            }
                        }

                        if (foundNode != null)
                        {
                            foundNode.Add(parentNode);
                        }
                        else
                        {
                            // With no container node found, the copy becomes a new top-level
                            // entry.
                            nodes.Add((Node)parentNode);
                        }
                    }

                    // Recursing with the found or created container as parent places this node's
                    // children beneath it.
                    MergeNodes<T>(parentNode, node.GetChildren().ToList(), nodes);
                }
                else
                {
                    if (node.Object is T)
                    {
                        parent.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Selects paths in a collection of nodes based on a predicate and
        /// returns as a tree of nodes with the paths preserved.
        /// </summary>
        public static IEnumerable<Node> SelectNodes(this IEnumerable<Zenranix.Modeler.Controls.Tree.INode> nodes, Predicate<Zenranix.Modeler.Controls.Tree.INode> match)
        {
            // tree collects the result; branch holds copies of the nodes on the path from the top
            // to the node being visited.
            var tree = new List<Node>();
            var branch = new List<Node>();

            SelectNodes(tree, branch, nodes, match);

            return tree;
        }

        static void SelectNodes(List<Node> tree, List<Node> branch, IEnumerable<Zenranix.Modeler.Controls.Tree.INode> nodes, Predicate<Zenranix.Modeler.Controls.Tree.INode> match)
        {
            if (branch == null)
            {
                branch = new List<Node>();
            }

            foreach (var node in nodes)
            {
                var nodeCopy = new Node(node.Object, node.Label, node.Icon, node.IsDraggable, true, isHeader: node.IsHeader, preIcon: node.PreIcon);
                // Only leaves are tested against match; a non-matching leaf is dropped, and a node
                // with children is never kept unless some leaf below it matches.
                if (!node.HasChildren(false) && match(node))
                {
                    branch.Add(nodeCopy);
                    InsertBranch(tree, branch);
                    // Removing the copy again restores branch to the path of the parent before the
                    // next sibling is visited.
                    branch.Remove(nodeCopy);
                }
                else if (node.HasChildren(false))
                {
                    branch.Add(nodeCopy);
                    SelectNodes(tree, branch, node.GetChildren().ToList<Zenranix.Modeler.Controls.Tree.INode>(), match);
                    branch.Remove(nodeCopy);
                }
            }
        }

        /// <summary>
        /// Walks the branch from its last node towards its first, finding the deepest node whose
        /// Object already exists in the tree, then appends the remaining copies below it as a
        /// chain. Example: tree holds A with child B and branch is A, B, C; index 2 finds nothing,
        /// index 1 finds B, so C is added under B. For branch X, Y with neither present, index 0 is
        /// reached and X goes to the tree with Y under it.
        /// </summary>
        static void InsertBranch(ICollection<Node> tree, IReadOnlyList<Node> branch)
        {
            if (branch == null || branch.Count == 0)
            {
                return;
            }
            if (branch.Count == 1)
            {
                // A one-node branch is added here; the loop then finds it at index 0 and appends
                // nothing more.
                tree.Add(branch.First());
            }
            for (int index = branch.Count - 1; index >= 0; index--)
            {
                var node = branch[index];
                var existingBranch = FindFirstNode(tree, n => n.Object.Equals(node.Object));
                if (existingBranch != null || index <= 0)
                {
                    int insertIndex = 0;
                    if (existingBranch != null && index >= 0)
                    {
                        insertIndex = index + 1;
                    }
                    while (insertIndex < branch.Count)
                    {
                        var node2 = branch[insertIndex];
                        if (insertIndex == 0 && existingBranch == null)
                        {
                            tree.Add(node2);
                        }
                        else if (existingBranch != null)
                        {
                            existingBranch.Add(node2);
                        }

                        // Each appended node becomes the parent of the next, so the branch tail
                        // forms a single chain.
                        existingBranch = node2;

                        insertIndex++;
                    }
                    return;
                }
            }
        }
    }
}
