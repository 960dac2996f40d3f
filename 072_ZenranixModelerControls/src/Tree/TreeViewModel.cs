/*
 * Holds the state behind a tree view: the node list, filter text, selection and toolbar flags.
 * Changes to these become rebuilt tree items, property notifications and internal events for the
 * view. Setting Nodes or FilterText first updates node view state through NodeViewStateManager,
 * then reconciles Items with TreeGridItemHandler under a lock and adopts the selection that the
 * reconciliation reports. An element selected before any nodes exist is kept and applied to the
 * next node list. Each selection change raises SelectionChanged and notifications for all the
 * selection-related properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
  public class TreeViewModel<TElement> : ViewModel, ITreeViewModel
    where TElement : class
  {
    public event EventHandler<IEnumerable<INode<TElement>>> SelectionChanged;
    public event Action<IEnumerable<INode<TElement>>> Activated;
    /// <summary>
    /// These internal events ask the view to refresh, take focus, scroll to the selection or
    /// restore the selection; this class only raises them.
    /// </summary>
    internal event Action RefreshRequested;
    internal event Action FocusRequested;
    internal event Action ScrollToSelectionRequested;
    internal event Action RestoreSelectionRequested;

    private bool showToolbarLabels;

    private bool showFilter = true;

    private string filterText;

    private bool showToolbar = true;

    [CanBeNull]
    private IEnumerable<INode<TElement>> nodes;

    [CanBeNull]
    private IEnumerable<ITreeItemViewModel> selectedItems;

    /// <summary>
    /// This holds an element chosen while no nodes were set. While it is non-null it takes
    /// precedence in SelectedElement and SelectedElements, and it is cleared once applied to a node
    /// list.
    /// </summary>
    [CanBeNull]
    private TElement initiallySelectedElement;

    private readonly ISelectionStrategy selectionStrategy;

    private readonly NodeViewStateManager<TElement> nodeViewStateManager;

    private readonly TreeGridItemHandler<TElement> treeGridItemHandler;

    /// <summary>
    /// The lock serializes UpdateTreeItems so two reconciliations never modify Items at the same
    /// time.
    /// </summary>
    private readonly object treeItemsCollectionLock = new object();

    internal TreeItemCollection Items { get; } = new TreeItemCollection();

    public bool ExpandSingleRootNode { get; set; } = true;

    public TreeViewModel(ISelectionStrategy selectionStrategy = null)
    {
      this.selectionStrategy = selectionStrategy ?? new SingleSelectionStrategy();
      this.nodeViewStateManager = new NodeViewStateManager<TElement>();
      this.treeGridItemHandler = new TreeGridItemHandler<TElement>();
    }

    [NotNull]
    public IEnumerable<INode<TElement>> Nodes
    {
      get => nodes ?? Enumerable.Empty<INode<TElement>>();
      [param: CanBeNull]
      set
      {
        // A value that Equals the current one, such as the same instance or null twice, changes
        // nothing.
        if (Equals(nodes, value))
        {
          return;
        }

        var oldNodes = nodes;
        var newNodes = value?.ToList();
        // The pending element is applied once, to the first non-null list: its node is selected,
        // its parents are expanded, and the field is cleared.
        if (initiallySelectedElement != null && newNodes != null)
        {
          nodeViewStateManager.Selection.InitializeSelection(newNodes, initiallySelectedElement);
          nodeViewStateManager.Expansion.ExpandAllParentsOfSelectedNodes(newNodes);
          initiallySelectedElement = default(TElement);
        }

        if (ExpandSingleRootNode)
        {
          nodeViewStateManager.Expansion.ExpandSingleRootNode(newNodes);
        }

        // View state is updated before items are rebuilt, so the reconciliation reads the current
        // visibility, expansion and selection. The field itself is stored last.
        nodeViewStateManager.UpdateNodesState(oldNodes, newNodes, filterText);
        UpdateTreeItems(newNodes);

        SetField(ref nodes, value, nameof(Nodes));
      }
    }

    [CanBeNull]
    public TElement SelectedElement
    {
      // Before nodes arrive, this returns the pending element; afterwards it returns the first
      // selected node's object.
      get => initiallySelectedElement ?? SelectedElements.FirstOrDefault();
      [param: CanBeNull]
      set
      {
        IEnumerable<ITreeItemViewModel> newSelectedItems = Enumerable.Empty<ITreeItemViewModel>();
        // With no node list, the value is only remembered. Otherwise, an element without a
        // matching tree item clears the node selection and leaves nothing selected.
        if (nodes == null)
        {
          initiallySelectedElement = value;
        }
        else
        {
          var matchingTreeItem = Items.TryFindTreeItemForElement(value);
          if (matchingTreeItem == null)
          {
            nodeViewStateManager.Selection.ClearSelection(nodes);
          }
          else
          {
            nodeViewStateManager.Selection.InitializeSelection(nodes, value);
            nodeViewStateManager.Expansion.ExpandAllParentsOfSelectedNodes(nodes);
            newSelectedItems = new [] { matchingTreeItem };
          }
        }

        SetSelectedItems(newSelectedItems);
      }
    }

    [NotNull]
    protected internal IEnumerable<TElement> SelectedElements => ((object)this.initiallySelectedElement)?.ObjectAsEnumerableOrDefault<TElement>() ?? this.SelectedNodes.Select(n => n.Object);

    [CanBeNull]
    protected internal ITreeItemViewModel SelectedItem => this.selectedItems?.FirstOrDefault();

    internal IEnumerable<object> SelectedItems
    {
      [NotNull]
      get => this.selectedItems ?? Enumerable.Empty<object>();
      [param: CanBeNull]
      set
      {
        // The same items in any order change nothing. Otherwise, node selection state moves from
        // the old items' nodes to the new ones before the list is stored. Unlike SetSelectedItems,
        // this does not raise SelectedItems or SelectedItem notifications.
        var newSelectedItems = value?.Cast<ITreeItemViewModel>().ToList();
        if (this.SelectedItems.UnorderedEquals(newSelectedItems ?? Enumerable.Empty<ITreeItemViewModel>()))
        {
          return;
        }

        this.nodeViewStateManager.Selection.SetNodeStateSelection(this.selectedItems?.Select(i => i.GetNode<TElement>()), newSelectedItems?.Select(i => i.GetNode<TElement>()));

        this.selectedItems = newSelectedItems;
        RaiseSelectionChangedEvents();
      }
    }

    private void SetSelectedItems(IEnumerable<ITreeItemViewModel> newSelectedItems)
    {
      var newSelected = (newSelectedItems ?? Enumerable.Empty<ITreeItemViewModel>()).ToList();

      // check changes
      if (SelectedItems.UnorderedEquals(newSelected))
      {
        return;
      }

      var oldSelectedItemsCount = SelectedItems.Count();

      this.selectedItems = newSelected;
      // SelectedItems is announced when more than one item is selected before or after the change,
      // and SelectedItem when at most one is selected now. For example, going from 3 items to 1
      // raises both, while going from 0 to 1 raises only SelectedItem.
      if (newSelected.Count > 1 || oldSelectedItemsCount > 1)
      {
        OnPropertyChanged(nameof(SelectedItems));
      }

      if (newSelected.Count <= 1)
      {
        OnPropertyChanged(nameof(SelectedItem));
      }

      this.RaiseSelectionChangedEvents();
    }

    private void RaiseSelectionChangedEvents()
    {
      // The event argument is SelectedNodes, a projection over the current selectedItems.
      SelectionChanged?.Invoke(this, this.SelectedNodes);
      OnPropertyChanged(nameof(this.SelectedElement));
      OnPropertyChanged(nameof(this.SelectedElements));
      OnPropertyChanged(nameof(this.SelectedNode));
      OnPropertyChanged(nameof(this.SelectedNodes));
    }

    [CanBeNull]
    public INode<TElement> SelectedNode => this.SelectedNodes.FirstOrDefault();

    [NotNull]
    public IEnumerable<INode<TElement>> SelectedNodes => this.selectedItems?.Select(TreeControlExtensions.GetNode<TElement>) ?? Enumerable.Empty<INode<TElement>>();

    public IEnumerable<MenuItemModel> CollectContextMenuItems() => CollectContextMenuItems(SelectedNode);

    public virtual IEnumerable<MenuItemModel> CollectContextMenuItems([CanBeNull]INode<TElement> node)
    {
      var menuItems = new List<MenuItemModel>();

      node?.CollectContextMenuItems(menuItems);

      return menuItems;
    }

    public bool ShowToolbar
    {
      get => showToolbar;
      set => SetField(ref showToolbar, value, nameof(ShowToolbar));
    }

    public bool ShowToolbarLabels
    {
      get => showToolbarLabels;
      set => SetField(ref showToolbarLabels, value, nameof(ShowToolbarLabels));
    }

    public bool ShowFilter
    {
      get => showFilter;
      set => SetField(ref showFilter, value, nameof(ShowFilter));
    }

    public bool AllowMultipleSelection => this.selectionStrategy.AllowMultipleSelection;

    public virtual bool AllowDragDrop { get; }

    /// <summary>
    /// Returns false when nothing is selected. If the first selected item is expandable, its
    /// expansion is toggled and false is returned without raising Activated. Otherwise Activated
    /// receives all selected nodes and the result is true.
    /// </summary>
    internal bool RaiseActivated()
    {
      if (!this.SelectedItems.Any())
      {
        return false;
      }

      if (this.SelectedItem?.Expandable == true)
      {
        this.ExpandCollapse(this.SelectedItem, !this.SelectedItem.Expanded);
        return false;
      }

      Activated?.Invoke(this.SelectedNodes);

      return true;
    }

    public void ExpandCollapse(ITreeItemViewModel item, bool expand)
    {
      item.SetExpanded(expand);

      // Expanding a lazy item whose children aren't loaded reconciles the whole tree from Nodes,
      // so the new children get items.
      if (expand && this.treeGridItemHandler.LazyLoadChildren(item))
      {
        this.UpdateTreeItems(this.Nodes);
      }
    }

    public void ExpandNodeOf(TElement element)
    {
      var treeItem = this.Items.TryFindTreeItemForElement(element);
      if (treeItem == null)
      {
        return;
      }

      // The parents are expanded first, then the view is asked to refresh, and only after that to
      // restore the selection.
      this.nodeViewStateManager.Expansion.ExpandParentItems(treeItem);

      this.RefreshRequested?.Invoke();

      this.RestoreSelectionRequested?.Invoke();
    }

    public void ExpandAll()
    {
      this.ExpandCollapseAll(true);
      this.RestoreSelectionRequested?.Invoke();
    }

    public void CollapseAll()
    {
      this.ExpandCollapseAll(false);
    }

    private void ExpandCollapseAll(bool expand)
    {
      ExpansionHandler.ExpandCollapseRecursively<TElement>(this.Items, expand, this.ExpandSingleRootNode);
      this.RefreshRequested?.Invoke();
    }

    public void ShowSelection()
    {
      // Application.Instance.Invoke runs the scroll request on the UI thread.
      Application.Instance.Invoke(() => this.ScrollToSelectionRequested?.Invoke());
    }

    public bool IsMultiSelectable(int rowIndex)
    {
      // The row index is resolved to its tree item before the strategy check.
      var item = this.Items.GetTreeGridItem(rowIndex);
      return this.IsMultiSelectable(item);
    }

    public bool IsMultiSelectable(ITreeItemViewModel item)
    {
      // The strategy decides from a read-only copy of the current selection, or null when there is
      // none, together with the candidate item.
      return this.selectionStrategy.CanMultiSelect(this.selectedItems?.ToList().AsReadOnly(), item);
    }

    public string FilterPlaceholderText => "Filter";

    public string FilterText
    {
      get => filterText;
      set
      {
        var formerText = this.filterText;
        // Because the comparer ignores case, a change in case alone triggers no update. The former
        // text is captured beforehand so the state manager receives both the old and new filters.
        if (this.SetField(ref filterText, value, StringComparer.OrdinalIgnoreCase, "FilterText"))
        {
          this.nodeViewStateManager.UpdateNodesState(this.nodes, formerText, this.filterText);
          this.UpdateTreeItems(nodes);
        }
      }
    }

    public void Focus()
    {
      this.FocusRequested?.Invoke();
    }

    private void UpdateTreeItems(IEnumerable<INode<TElement>> newNodes)
    {
      lock (this.treeItemsCollectionLock)
      {
        // The view refreshes before the reported selection is adopted, so selection notifications
        // come after the rebuilt items.
        var treeSelectedItems = this.treeGridItemHandler.UpdateTreeItems(this.Items, newNodes, this.filterText);
        this.RefreshRequested?.Invoke();

        this.SetSelectedItems(treeSelectedItems);
      }
    }
  }
}
