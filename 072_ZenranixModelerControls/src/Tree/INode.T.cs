/*
 * Describes a tree node that wraps an element of type TElement: its icons, labels, lazy-loading
 * and expansion state, view state, header and drag flags, child nodes and context menu items.
 * Children can be reached by index or through GetChildNodes. StructureChanged is a plain
 * EventHandler that carries no data about what changed.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Tree
{
    public interface INode<TElement> where TElement : class
    {
        INode<TElement> this[int i] { get; }

        event EventHandler StructureChanged;

        TElement Object { get; }

        Image Icon { get; }
        Image PreIcon { get; }
        Image PostIcon { get; }

        string Label { get; }
        string PostLabel { get; }
        bool PostLabelTransparent { get; }

        bool IsLazy { get; }

        bool InitiallyExpanded { get; set; }

        INodeViewState ViewState { get; set; }

        bool IsHeader { get; }
        bool IsDraggable { get; }

        bool Excluded { get; }

        bool ExpandCollapseOnActivate { get; }

        /// <summary>
        /// Returns an INode&lt;TElement&gt; rather than void, unlike the AddRange on the
        /// non-generic INode.
        /// </summary>
        INode<TElement> AddRange(IEnumerable<INode<TElement>> nodes);

        /// <summary>
        /// The unexpanded and expanded lazy checks are separate methods, alongside the IsLazy
        /// property.
        /// </summary>
        bool IsUnexpandedLazyNode();

        bool ShouldExpandRecursively();

        bool HasChildren(bool loadLazyChildren = false);

        ReadOnlyList<INode<TElement>> GetChildNodes();

        void CollectContextMenuItems(IList<MenuItemModel> items);

        bool IsExpandedLazyNode();

        /// <summary>
        /// Compares with another node through a method of its own, separate from Equals.
        /// </summary>
        bool IsEquivalent(INode<TElement> otherNode);
    }
}
