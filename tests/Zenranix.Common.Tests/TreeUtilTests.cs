/*
 * Checks FlattenRecursively, which takes a start node and a children selector and yields the node
 * and all its descendants in depth-first pre-order. Node is a small immutable tree that exists
 * only for these tests.
 */
using Xunit;
using Zenranix.Common.Util;

namespace Zenranix.Common.Tests
{
    /// <summary>The order in which a tree is walked: callers rename parents before their children.</summary>
    public class TreeUtilTests
    {
        private sealed class Node
        {
            public Node(string name, params Node[] children)
            {
                Name = name;
                Children = children;
            }

            public string Name { get; }
            public Node[] Children { get; }
        }

        [Fact]
        public void The_root_comes_first_then_each_subtree_in_child_order()
        {
            // Trace: root first, then a, then all of a's subtree (a1, a2, a2x) before a's sibling
            // b.
            var tree = new Node("root",
                new Node("a", new Node("a1"), new Node("a2", new Node("a2x"))),
                new Node("b"));

            var names = tree.FlattenRecursively(n => n.Children).Select(n => n.Name);

            Assert.Equal(new[] { "root", "a", "a1", "a2", "a2x", "b" }, names);
        }

        [Fact]
        public void A_leaf_gives_only_itself()
        {
            var leaf = new Node("leaf");

            // A node with an empty children array yields exactly one item, and it is the same
            // instance, not a copy.
            Assert.Same(leaf, Assert.Single(leaf.FlattenRecursively(n => n.Children)));
        }
    }
}
