/*
 * Describes a tree-shaped property field through a fluent builder and turns it into a tree
 * control. The chainable setters only record options and callbacks. CreateInnerControl reads them
 * once: it builds a view model from the node and column factories, sizes the tree and hooks up the
 * drag-and-drop handlers. UpdateInnerControl reuses an existing tree for a new spec instance,
 * refreshing its nodes and moving the selection and activation subscriptions from the old spec to
 * this one. Selecting a node writes that node's object as the property value and asks the hosting
 * control to rebuild its contents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework;

public class TreeSpec<TElement, TItemViewModel> : FluentPropertySpec<TElement, TreeSpec<TElement, TItemViewModel>>
    where TElement : class
    where TItemViewModel : ITreeItemViewModel, new()
{
    /// <summary>
    /// Height used when Height was never called or was called with null.
    /// </summary>
    private const int PERFECT_TREE_HEIGHT = 200;

    /// <summary>
    /// These are factories, not snapshots: getNodes is called in IsMultiLevelTree, when the view
    /// model is built, and on each update while updateNodes is true, so each call sees the nodes as
    /// they are at that moment.
    /// </summary>
    private readonly Func<IEnumerable<ITreeColumn>> getColumns;
    private readonly Func<IEnumerable<INode<TElement>>> getNodes;

    /// <summary>
    /// Each drag callback is wired to the tree only if it is non-null when the control is created
    /// (see SetTreeDragDropEvents).
    /// </summary>
    private Action<object, TreeMouseEventArgs<TElement, TItemViewModel>> beginDragDropAction;
    private Action<object, TreeDragEventArgs<TElement, TItemViewModel>> dragOverAction;
    private Action<object, TreeDragEventArgs<TElement, TItemViewModel>> dragDropAction;

    private int? height;
    /// <summary>
    /// Stored on each create and update so that OnSelectionChanged asks the most recent host to
    /// rebuild.
    /// </summary>
    private IUIFrameworkControl uiFrameworkControl;

    private Action<IEnumerable<INode<TElement>>> activatedAction;
    private bool showFilter = true;
    private bool showCollapseAll = true;
    private bool showExpandAll = true;
    private bool showToolBar = true;
    private bool showLevelIndicators;
    private bool alternateRootNodeBackgroundColor;
    private bool reduceFirstLevelIndentation;
    private bool expandSingleRootNode = true;
    /// <summary>
    /// When false, UpdateInnerControl keeps the tree's current nodes and does not call getNodes
    /// again.
    /// </summary>
    private bool updateNodes = true;
    private bool preloadLazyNodes;
    private bool supportsContextMenu = true;

    public TreeSpec(LocalizableString name, [NotNull] Func<IEnumerable<ITreeColumn>> getColumns, [NotNull] Func<IEnumerable<INode<TElement>>> getNodes) : base(name)
    {
        Zenranix.Modeler.Utility.Validate.ArgumentNotNull(getColumns);
        Zenranix.Modeler.Utility.Validate.ArgumentNotNull(getNodes);

        this.getColumns = getColumns;
        this.getNodes = getNodes;
        // The label is hidden by default; callers can turn it back on through the fluent API.
        ShowLabel(false);
    }

    internal override bool HasDynamicWidth { get { return true; } }

    /// <summary>
    /// The tree stretches vertically with the form only when the element is resizable.
    /// </summary>
    internal override bool StretchVertically => IsResizable;

    internal override Control CreateInnerControl(IUIFrameworkControlInner propertiesControl)
    {
        uiFrameworkControl = propertiesControl;
        // A tree whose roots are lazy, or whose roots have lazy children or grandchildren, always
        // shows level indicators, even if ShowLevelIndicators(false) was called.
        var hasLazyNodes = IsMultiLevelTree();

        // Every option is copied into the view model here, once. UpdateInnerControl later
        // refreshes only the nodes and the event handlers, so other options changed afterwards
        // take effect only on a newly built control.
        var viewModel = new TreeSpecViewModel
        {
            PreloadLazyNodes = preloadLazyNodes,
            Nodes = getNodes(),
            SelectedElement = GetValue(),
            ShowFilter = showFilter,
            ShowCollapseAll = showCollapseAll,
            ShowExpandAll = showExpandAll,
            ShowToolBar = showToolBar,
            ShowLevelIndicators = showLevelIndicators || hasLazyNodes,
            AlternateRootNodeBackgroundColor = alternateRootNodeBackgroundColor,
            ReduceFirstLevelIndentation = reduceFirstLevelIndentation,
            ExpandSingleRootNode = expandSingleRootNode,
            SupportsContextMenu = supportsContextMenu
        };

        // Columns are materialized once, so the tree receives a fixed array.
        var columns = getColumns().ToArray();
        var tree = new Tree<TElement, TItemViewModel>(viewModel, columns)
        {
            Height = height ?? PERFECT_TREE_HEIGHT
        };
        SetTreeDragDropEvents(tree);
        return tree;
    }

    public TreeSpec<TElement, TItemViewModel> ShowToolBar(bool value)
    {
        showToolBar = value;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> ShowFilter(bool value)
    {
        showFilter = value;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> Height(int? value)
    {
        // Null is allowed and means the default height; 0 is accepted, and only negative values
        // are rejected.
        Zenranix.Modeler.Utility.Validate.Argument(value == null || !(value.Value < 0), "value", "The height of a tree cannot be negative");
        height = value;
        return this;
    }

    /// <param name="action">The action that gets the selected nodes on activation (f.e. double click).</param>
    public TreeSpec<TElement, TItemViewModel> OnActivated(Action<IEnumerable<INode<TElement>>> action)
    {
        activatedAction = action;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> AlternateRootNodeBackgroundColor(bool value = true)
    {
        alternateRootNodeBackgroundColor = value;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> ReduceFirstLevelIndentation(bool value = true)
    {
        reduceFirstLevelIndentation = value;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> ShowLevelIndicators(bool value)
    {
        showLevelIndicators = value;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> OnBeginDragDrop(Action<object, TreeMouseEventArgs<TElement, TItemViewModel>> action)
    {
        beginDragDropAction = action;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> OnDragOver(Action<object, TreeDragEventArgs<TElement, TItemViewModel>> action)
    {
        dragOverAction = action;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> OnDragDrop(Action<object, TreeDragEventArgs<TElement, TItemViewModel>> action)
    {
        dragDropAction = action;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> ShowCollapseAll(bool value)
    {
        showCollapseAll = value;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> ShowExpandAll(bool value)
    {
        showExpandAll = value;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> ExpandSingleRootNode(bool value)
    {
        expandSingleRootNode = value;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> UpdateNodes(bool value)
    {
        updateNodes = value;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> PreloadLazyNodes(bool preload = true)
    {
        preloadLazyNodes = preload;
        return this;
    }

    public TreeSpec<TElement, TItemViewModel> SupportsContextMenu(bool value)
    {
        supportsContextMenu = value;
        return this;
    }

    internal override void UpdateInnerControl(IUIFrameworkControlInner propertiesControl, Control innerControl, FormElement oldElement)
    {
        uiFrameworkControl = propertiesControl;
        // The host is stored before the type check, so a later rebuild uses the newest host even
        // when the control is not a tree.
        if (innerControl is not Tree<TElement, TItemViewModel> tree)
        {
            return;
        }

        var viewModel = tree.ViewModel;

        if (updateNodes)
        {
            viewModel.Nodes = getNodes();
        }

        // The previous spec's handlers are removed first so that one tree never reports selection
        // to two specs at once. If oldElement is this same spec, this removal also keeps the
        // subscriptions below from being added twice.
        if (oldElement is TreeSpec<TElement, TItemViewModel> oldTreeElement)
        {
            viewModel.SelectionChanged -= oldTreeElement.OnSelectionChanged;
            viewModel.Activated -= oldTreeElement.OnTreeActivated;
        }

        viewModel.SelectionChanged += OnSelectionChanged;
        viewModel.Activated += OnTreeActivated;
    }

    protected override PropertyKind Kind => PropertyKind.List;

    /// <summary>
    /// Two specs match when FuncUtil.CompareDelegates finds their node factories equal and the
    /// listed options and drag callbacks agree. The drag callbacks use delegate equality, so two
    /// lambdas with different captured targets count as different.
    /// </summary>
    protected override bool InnerEquals(PropertySpec<TElement> other)
    {
        return other is TreeSpec<TElement, TItemViewModel> treeSpec &&
               FuncUtil.CompareDelegates(treeSpec.getNodes, getNodes) &&
               showToolBar == treeSpec.showToolBar &&
               showFilter == treeSpec.showFilter &&
               alternateRootNodeBackgroundColor == treeSpec.alternateRootNodeBackgroundColor &&
               height == treeSpec.height &&
               beginDragDropAction == treeSpec.beginDragDropAction &&
               dragOverAction == treeSpec.dragOverAction &&
               dragDropAction == treeSpec.dragDropAction;
    }

    internal override void CommitEdit()
    {
        // The tree finishes any cell edit in progress before the base class commits the property.
        if (GetInnerControl() is Tree<TElement, TItemViewModel> treeControl)
        {
            treeControl.CommitEdit();
        }

        base.CommitEdit();
    }

    protected override void DisposeInnerFormElement(Control innerControl)
    {
        // The cast expects the tree created by this spec; any other control type throws
        // InvalidCastException.
        var tree = (Tree<TElement, TItemViewModel>)innerControl;

        var viewModel = tree.ViewModel;
        // Detaching here stops the disposed element from still receiving selection and activation
        // events.
        viewModel.SelectionChanged -= OnSelectionChanged;
        viewModel.Activated -= OnTreeActivated;

        base.DisposeInnerFormElement(innerControl);
    }

    private void OnSelectionChanged(object sender, IEnumerable<INode<TElement>> selectedNodes)
    {
        // Only the first selected node counts, and an empty selection stores null. Example:
        // selecting nodes X and Y stores X.Object, and then a rebuild follows every time.
        SetValue(selectedNodes.FirstOrDefault()?.Object);
        uiFrameworkControl.RebuildContents();
    }

    private void OnTreeActivated(IEnumerable<INode<TElement>> selectedNodes)
    {
        // Activation without an OnActivated callback does nothing.
        activatedAction?.Invoke(selectedNodes);
    }

    private bool IsMultiLevelTree()
    {
        // Only roots and their direct children are inspected. The result is true if a root is
        // lazy, or if a child is lazy or has children of its own. Example: root R with child C,
        // where C has child G, returns true. Roots with only leaf children, or no roots at all,
        // return false.
        foreach (var node in getNodes())
        {
            if (node.IsLazy)
            {
                return true;
            }

            if (node.GetChildNodes().Any(childNodes => childNodes.IsLazy || childNodes.HasChildren()))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Passes null to the base constructor and always allows drag and drop, whether or not any drag
    /// callbacks were supplied.
    /// </summary>
    private class TreeSpecViewModel : TreeViewModel<TElement, TItemViewModel>
    {
        public TreeSpecViewModel() : base(null)
        {
        }

        public override bool AllowDragDrop => true;
    }

    #region DragDrop

    /// <summary>
    /// Handlers are attached once, when the control is created. A callback first set after that
    /// point is not connected to the existing tree.
    /// </summary>
    private void SetTreeDragDropEvents(Tree<TElement, TItemViewModel> tree)
    {
        if (beginDragDropAction != null)
        {
            tree.BeginDragDrop += OnBeginDragDrop;
        }
        if (dragOverAction != null)
        {
            tree.DragOver += OnDragOver;
        }
        if (dragDropAction != null)
        {
            tree.DragDrop += OnDragDrop;
        }
    }

    /// <summary>
    /// If a callback is set back to null after wiring, the handler stays attached, and the null
    /// check turns it into a no-op.
    /// </summary>
    private void OnBeginDragDrop(object sender, TreeMouseEventArgs<TElement, TItemViewModel> e)
    {
        beginDragDropAction?.Invoke(sender, e);
    }

    private void OnDragOver(object sender, TreeDragEventArgs<TElement, TItemViewModel> e)
    {
        dragOverAction?.Invoke(sender, e);
    }

    private void OnDragDrop(object sender, TreeDragEventArgs<TElement, TItemViewModel> e)
    {
        dragDropAction?.Invoke(sender, e);
    }

    #endregion DragDrop
}
