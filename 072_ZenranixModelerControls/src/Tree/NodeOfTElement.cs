/*
 * A typed tree node: it keeps the element as TElement in Object and exposes the indexer and the
 * children as INode<TElement> on top of the untyped Node base.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    using System.Linq;
    using Zenranix.Modeler.Utility;

    public class Node<TElement> : Node, INode<TElement> where TElement : class
    {
        /// <summary>
        /// Yields null instead of throwing when the child at i isn't an INode&lt;TElement&gt;.
        /// </summary>
        public INode<TElement> this[int i] => base[i] as INode<TElement>;

        public Node(TElement element, string label, Eto.Drawing.Image icon, string postLabel = "", bool isDraggable = false, bool isSorted = true, Eto.Drawing.Image preIcon = null, bool isHeader = false, bool expandCollapseOnActivate = true)
            : base(element, label, icon, isDraggable: isDraggable, isSorted: isSorted, isHeader: isHeader, preIcon: preIcon, postLabel: postLabel, expandCollapseOnActivate: expandCollapseOnActivate)
        {
            Object = element;
        }

        public TElement Object { get; }

        public INode<TElement> AddRange(System.Collections.Generic.IEnumerable<INode<TElement>> nodes)
        {
            base.AddRange(nodes.Cast<INode<object>>());
            // Returns this node so that calls can be chained.
            return this;
        }

        public ReadOnlyList<INode<TElement>> GetChildNodes()
        {
            // Unlike the indexer, this cast throws if any child isn't an INode<TElement>.
            var allChildren = GetChildren().Cast<INode<TElement>>().ToList();
            // don't return a list that the caller could accidentally modify (which has no use-case currently, anyway)
            return allChildren.ReadOnly();
        }

        public virtual bool IsEquivalent(INode<TElement> otherNode)
        {
            return base.IsEquivalent((INode)otherNode);
        }
    }
}
