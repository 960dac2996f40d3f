/*
 * Adapts a tree of NodeViewModel objects to the TreeViewAdv control by acting as its tree model.
 * TreeView serves root and child NodeView wrappers, and each NodeView builds its child wrappers
 * lazily from its view model and caches them. Expansion flows both ways: the control's Expanding
 * and Collapsing events set the view model's state, and view-model PropertyChanged notifications
 * push expansion back to the control. Two suppression flags on TreeView keep these directions from
 * feeding each other during bulk expand, collapse and structure refreshes. The checked subclasses
 * add check state, names, status icons and bulk checking for CheckedNode models.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Aga.Controls.Tree;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Trees;
using Image = System.Drawing.Image;

namespace Zenranix.Modeler.Integration.View
{
    public static class NodeCollectionExtensions
    {
        /// <summary>
        /// Searches every tree in the sequence depth-first and returns the nodes whose Object is a
        /// T in pre-order, each parent before its descendants.
        /// </summary>
        public static IEnumerable<Controls.Tree.INode> Collect<T>(this IEnumerable<Controls.Tree.INode> nodes) where T : class
        {
            return nodes.SelectMany(node => node.Collect<T>());
        }
        private static IEnumerable<Controls.Tree.INode> Collect<T>(this Controls.Tree.INode node) where T : class
        {
            // A matching node is yielded and its children are still searched, so nested matches
            // are all returned.
            if (node.Object is T)
                yield return node;
            foreach (var c in node.GetChildren())
                foreach (var d in c.Collect<T>())
                    yield return d;
        }
    }

    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay, nq}")]
    public abstract class NodeView
    {
        /// <summary>
        /// Cached child views; an empty list counts as not built yet, so GetChildren rebuilds it on
        /// the next call.
        /// </summary>
        protected List<NodeView> latestChildren ;

        protected NodeView()
        {
            latestChildren = new List<NodeView>();
        }

        protected TreeView TreeView { get; set; }
        public NodeViewModel UntypedNode { get; private set; }
        public virtual bool IsLeaf => UntypedNode.IsLeaf;

        /// <summary>
        /// Removing the handler before adding it leaves a single subscription when Initialize is
        /// called again with the same node.
        /// </summary>
        public virtual void Initialize(TreeView treeView, NodeViewModel node)
        {
            TreeView = treeView;
            UntypedNode = node;
            UntypedNode.PropertyChanged -= NodePropertyChanged;
            UntypedNode.PropertyChanged += NodePropertyChanged;
        }

        [UsedImplicitly]
        public virtual bool IsExpanded
        {
            get { return UntypedNode.IsExpanded; }
            set { UntypedNode.IsExpanded = value; }
        }

        /// <summary>
        /// An IsExpanded change mirrors the state onto the control's node; a Children change drops
        /// the cached child views and makes the tree re-query its structure.
        /// </summary>
        void NodePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "IsExpanded")
                TreeView.SetIsExpanded(this, IsExpanded);
            if (args.PropertyName == "Children")
            {
                latestChildren = new List<NodeView>();
                TreeView.RaiseStructureChanged();
            }
        }

        /// <summary>
        /// Called after each structure change in TreeView&lt;T, V&gt;; it reapplies expansion to
        /// the control, descending only through expanded nodes and their cached children.
        /// </summary>
        public void RaiseIsExpanded()
        {
            if (!IsExpanded)
                return;

            TreeView.SetIsExpanded(this, IsExpanded);

            foreach (var child in latestChildren)
                child.RaiseIsExpanded();
        }

        public virtual IEnumerable<NodeView> GetChildren()
        {
            // A collapsed but expandable node returns one EmptyNodeView placeholder and clears the
            // cache, so real child views are built only once the node is expanded.
            if (UntypedNode.IsExpandable && !UntypedNode.IsExpanded)
            {
                latestChildren = new List<NodeView>();
                // Show the empty node to make sure the expanding icon is shown
                var emptyNodeView = new EmptyNodeView();
                emptyNodeView.Initialize(TreeView, null);
                return new List<NodeView>() { emptyNodeView };
            }

            // Cache hit: the same view instances are returned until a Children change or a
            // collapse clears the list.
            if (latestChildren.Any())
                return latestChildren;
            
            latestChildren = new List<NodeView>();

            foreach (var childViewModel in UntypedNode.UntypedChildren)
            {
                var childView = CreateNodeView(childViewModel);
                latestChildren.Add(childView);
            }

            return latestChildren;
        }

        protected abstract NodeView CreateNodeView(NodeViewModel node);

        [UsedImplicitly]
        public virtual string DebuggerDisplay => UntypedNode.DebuggerDisplay;
    }

    public abstract class NodeView<T, V> : NodeView
        where T : NodeViewModel<T>
        where V : NodeView<T, V>, new()
    {
        /// <summary>
        /// The cast throws InvalidCastException if the view was initialized with a view model of
        /// another type.
        /// </summary>
        public T Node => (T)UntypedNode;

        /// <summary>
        /// Child views are always of the same view type V and share this view's TreeView.
        /// </summary>
        protected override NodeView CreateNodeView(NodeViewModel node)
        {
            var childView = new V();
            childView.Initialize(TreeView, node);
            return childView;
        }
    }

    public abstract partial class CheckedNodeView<T, V> : NodeView<T, V>
        where T : CheckedNode<T>
        where V : NodeView<T, V>, new()
    {
        [UsedImplicitly]
        public bool IsChecked
        {
            get { return Node.IsChecked; }
            set
            {
                // The setter calls Check or Uncheck on the model instead of assigning a value, so
                // any further effects of checking happen in the model.
                if (value) Node.Check(); else Node.Uncheck();
                
            }
        }

        [UsedImplicitly]
        public string Name
        {
            get { return Node.Name; }
        }

        [UsedImplicitly]
        public Image Image
        {
            get { return Node.Image; }
        }

        [UsedImplicitly]
        public Image SupportedImage
        {
            get {
                // An error takes precedence over a warning; null means no status icon.
                if (!string.IsNullOrEmpty(Node.ErrorMessage))
                    return Icons.Error;
                if (!string.IsNullOrEmpty(Node.WarningMessage))
                    return Icons.Warning;
                return null;
            }
        }

        /// <summary>
        /// Two wrapper instances for the same model node compare equal, and GetHashCode follows the
        /// node so the two stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            var checkedNodeView = obj as CheckedNodeView<T, V>;
            if (checkedNodeView == null)
                return false;

            return Node.Equals(checkedNodeView.Node);
        }

        public override int GetHashCode()
        {
            return Node.GetHashCode();
        }
    }

    /// <summary>
    /// Placeholder child with no view model: Initialize ignores the node, so UntypedNode stays
    /// null, and TreeView.GetChildren checks for that before reading IsVisible.
    /// </summary>
    public class EmptyNodeView : NodeView
    {
        public override void Initialize(TreeView treeView, NodeViewModel node)
        {
            TreeView = treeView;
        }

        public override IEnumerable<NodeView> GetChildren()
        {
            latestChildren = new List<NodeView>();
            return latestChildren;
        }

        protected override NodeView CreateNodeView(NodeViewModel node)
        {
            return null;
        }

        public override bool IsLeaf => true;

        public override bool IsExpanded => false;

        public override string DebuggerDisplay => "Empty";
    }

    public abstract class TreeView : TreeModelBase
    {
        protected readonly TreeViewAdv treeViewAdv;
        protected readonly TreeViewModel treeViewModel;
        public event EventHandler SelectionChanged;

        protected TreeView(TreeViewModel treeViewModel, TreeViewAdv treeViewAdv)
        {
            this.treeViewModel = treeViewModel;
            this.treeViewAdv = treeViewAdv;
            UntypedRootNodeViews = new List<NodeView>();

            // The WinForms implementation relies on all necessary data being available in the expanded event args. So use
            // an extra layer of indirection to handle both specifically.
            this.treeViewAdv.Expanding += (s, e) => TreeViewAdvExpanding(e, true);
            this.treeViewAdv.Collapsing += (s, e) => TreeViewAdvExpanding(e, false);

            this.treeViewAdv.SelectionChanged += (s, e) => OnSelectionChanged(e); 

        }

        protected IList<NodeView> UntypedRootNodeViews { get; }
        /// <summary>
        /// SuppressExpanding blocks both SetIsExpanded and the control's expand handler;
        /// SuppressModelUpdate blocks only the handler.
        /// </summary>
        bool SuppressExpanding { get; set; }
        bool SuppressModelUpdate { get; set; }

        /// <summary>
        /// Order matters: update the model, refresh the structure with SuppressExpanding set so the
        /// resulting expansion pushes don't re-enter here, then scroll the node into view.
        /// </summary>
        private void TreeViewAdvExpanding(TreeViewAdvEventArgs e, bool expand)
        {
            if (SuppressExpanding)
                return;
            if (SuppressModelUpdate)
                return;

            Cursor.Current = Cursors.WaitCursor;
            var nodeView = e.Node.Tag as NodeView;
            if (nodeView == null)
                return;
            nodeView.UntypedNode.SetIsExpanded(expand);

            SuppressExpanding = true;
            RaiseStructureChanged();
            SuppressExpanding = false;

            var treeNodeAdv = treeViewAdv.FindNodeByTag(nodeView);
            if (treeNodeAdv != null)
                treeViewAdv.ScrollTo(treeNodeAdv);

            Cursor.Current = Cursors.Arrow;
        }

        /// <summary>
        /// Finds the control node by its tag and sets its expanded state, unless a model change is
        /// in progress.
        /// </summary>
        public void SetIsExpanded(NodeView nodeView, bool value)
        {
            if (SuppressExpanding)
                return;

            var treeNodeAdv = treeViewAdv.FindNodeByTag(nodeView);
            treeViewAdv.SetIsExpanded(treeNodeAdv, value, true);
        }

        public override bool IsLeaf(TreePath treePath)
        {
            // The path's last node must be a NodeView, or the cast throws.
            return ((NodeView) treePath.LastNode).IsLeaf;
        }

        /// <summary>
        /// The model is expanded with SuppressExpanding set, so per-node notifications don't touch
        /// the control one by one. The refresh then runs with SuppressModelUpdate set, so the
        /// control's expanding events don't write back into the model, and RaiseIsExpanded
        /// reapplies the expansion from the roots down.
        /// </summary>
        public void ExpandAll()
        {
            Cursor.Current = Cursors.WaitCursor;
            SuppressExpanding = true;
            treeViewModel.ExpandRecursively();
            SuppressExpanding = false;

            SuppressModelUpdate = true;
            RaiseStructureChanged();
            SuppressModelUpdate = false;

            RefreshTree();
            Cursor.Current = Cursors.Arrow;
        }

        public void CollapseAll()
        {
            Cursor.Current = Cursors.WaitCursor;
            SuppressExpanding = true;
            treeViewModel.CollapseAll();
            SuppressExpanding = false;

            // Roots are collapsed on the control explicitly because RaiseIsExpanded stops at
            // collapsed nodes and would never collapse them.
            foreach (var root in UntypedRootNodeViews)
                SetIsExpanded(root, false);

            SuppressModelUpdate = true;
            RaiseStructureChanged();
            SuppressModelUpdate = false;

            RefreshTree();
            Cursor.Current = Cursors.Arrow;
        }

        public override System.Collections.IEnumerable GetChildren(TreePath treePath)
        {
            // Hidden view models are filtered out, but a placeholder with a null UntypedNode is
            // always kept.
            return GetAllChildNodeViews(treePath).Where(v => v.UntypedNode == null || v.UntypedNode.IsVisible);
        }

        private IEnumerable<NodeView> GetAllChildNodeViews(TreePath treePath)
        {
            // An empty path is the control asking for the top level.
            if (treePath.IsEmpty())
            {
                foreach (var item in UntypedRootNodeViews)
                    yield return item;
            }
            else
            {
                var nodeView = (NodeView)treePath.LastNode;
                foreach (var child in nodeView.GetChildren())
                    yield return child;
            }
        }

        public void RefreshTree()
        {
            treeViewAdv.Refresh();
        }

        public virtual void RaiseStructureChanged()
        {
            OnStructureChanged(new TreePathEventArgs());
        }

        public ReadOnlyCollection<NodeView> SelectedNodes
        {
            get
            {
                // Every selected control node's Tag must be a NodeView, or the cast throws.
                return new ReadOnlyCollection<NodeView>(treeViewAdv.SelectedNodes.Select(node => (NodeView)node.Tag).ToList());
            }
        }

        void OnSelectionChanged(EventArgs e)
        {
            SelectionChanged?.Invoke(this, e);
        }
    }

    public abstract class TreeView<T, V> : TreeView where T : NodeViewModel<T> where V : NodeView<T, V>, new()
    {
        protected TreeView(TreeViewModel<T> treeViewModel, TreeViewAdv treeViewAdv) : base(treeViewModel, treeViewAdv)
        {
            foreach (T rootNode in treeViewModel.RootNodes)
            {
                NodeView<T, V> rootView = CreateNodeView(rootNode);
                UntypedRootNodeViews.Add(rootView);
            }

            // The model is assigned only after the root views exist, so the control's first query
            // sees them.
            this.treeViewAdv.Model = this;

            RaiseStructureChanged();
        }

        /// <summary>
        /// Builds a new list on each call.
        /// </summary>
        public IList<NodeView<T, V>> RootNodeViews => UntypedRootNodeViews.Cast<NodeView<T, V>>().ToList();
        
        private NodeView<T, V> CreateNodeView(T node)
        {
            var nodeView = new V();
            nodeView.Initialize(this, node);
            return nodeView;
        }

        public override void RaiseStructureChanged()
        {
            base.RaiseStructureChanged();

            foreach (var rootView in RootNodeViews)
                rootView.RaiseIsExpanded();
        }
    }

    public class CheckedTreeView<T, V> : TreeView<T, V>
        where T : CheckedNode<T>
        where V : NodeView<T, V>, new()
    {
        public CheckedTreeView(TreeViewModel<T> treeViewModel, TreeViewAdv treeViewAdv)
            : base(treeViewModel, treeViewAdv)
        {
        }

        /// <summary>
        /// Null if the tree view model is not a CheckedTree&lt;T&gt;.
        /// </summary>
        public CheckedTree<T> CheckedTree => treeViewModel as CheckedTree<T>;

        public void CheckAllVisible()
        {
            Cursor.Current = Cursors.WaitCursor;
            CheckedTree.CheckAllVisible(true);
            // A redraw is enough here because checking changes the check boxes, not the tree
            // structure.
            RefreshTree();
            Cursor.Current = Cursors.Arrow;
        }

        public void UncheckAllVisible()
        {
            Cursor.Current = Cursors.WaitCursor;
            CheckedTree.CheckAllVisible(false);
            RefreshTree();
            Cursor.Current = Cursors.Arrow;
        }
    }
}
