/*
 * The view model holds the node list, the selected items and the filter text, and a
 * TreeItemHandler turns the nodes into item view models. Setting Nodes rebuilds the items under a
 * lock: sync, filter, optional root expansion, a view refresh, then the selection is pushed back.
 * Selection enters in two ways. The view writes SelectedItems, and code calls SetSelectedItems or
 * SelectedElement, which also notify SelectedItems. Both paths update node state and raise the
 * same selection events. The view reacts to the internal Refresh, Focus and ScrollToSelection
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Tree
{
  /// <summary>
  /// View model of <see cref="Tree{TElement,TItemViewModel}"/>: its items are TItemViewModel
  /// instances made from the nodes by <see cref="TreeItemHandler{TElement,TItemViewModel}"/>, and
  /// selection, expansion and filtering live on those items. Written from its callers (Tree,
  /// TreeControl, TreeSpec and the tool windows that derive from it), beside the older
  /// node-state based <see cref="TreeViewModel{TElement}"/>.
  /// </summary>
  public class TreeViewModel<TElement, TItemViewModel> : ViewModel, ITreeViewModel
    where TElement : class
    where TItemViewModel : ITreeItemViewModel, new()
  {
    public event EventHandler<IEnumerable<INode<TElement>>> SelectionChanged;
    public event Action<IEnumerable<INode<TElement>>> Activated;
    internal event Action RefreshRequested;
    internal event Action FocusRequested;
    internal event Action ScrollToSelectionRequested;

    private readonly ISelectionStrategy selectionStrategy;
    /// <summary>
    /// This handler owns the item collection. Every sync, filter and expansion goes through it.
    /// </summary>
    private readonly TreeItemHandler<TElement, TItemViewModel> itemHandler = new TreeItemHandler<TElement, TItemViewModel>();
    /// <summary>
    /// This lock guards the item collection during sync and filtering. Selection changes made
    /// outside UpdateTreeItems do not take it.
    /// </summary>
    private readonly object treeItemsCollectionLock = new object();

    [CanBeNull]
    private IEnumerable<INode<TElement>> nodes;
    [CanBeNull]
    private IList<ITreeItemViewModel> selectedItems;
    /// <summary>
    /// Holds a selection that was requested while nodes was still null. It is used once, on the
    /// first non-null Nodes assignment.
    /// </summary>
    [CanBeNull]
    private TElement initiallySelectedElement;
    private string filterText;
    private bool showFilter = true;
    private bool showToolBar = true;

    public TreeViewModel(ISelectionStrategy selectionStrategy = null)
    {
      this.selectionStrategy = selectionStrategy ?? new SingleSelectionStrategy();
    }

    internal TreeItemCollection Items => itemHandler.Items;

    public bool ExpandSingleRootNode { get; set; } = true;

    /// <summary>
    /// Loads the children of lazy nodes as soon as the nodes are set, instead of on first expand.
    /// </summary>
    public bool PreloadLazyNodes { get; set; }

    public bool ShowCollapseAll { get; set; } = true;

    public bool ShowExpandAll { get; set; } = true;

    public bool ShowLevelIndicators { get; set; }

    public bool AlternateRootNodeBackgroundColor { get; set; }

    public bool ReduceFirstLevelIndentation { get; set; }

    public bool SupportsContextMenu { get; set; } = true;

    [CanBeNull]
    public CollectionToolBarViewModel ToolBarViewModel { get; set; }

    public bool ShowToolBar
    {
      get => showToolBar;
      set => SetField(ref showToolBar, value, nameof(ShowToolBar));
    }

    public bool ShowFilter
    {
      get => showFilter;
      set => SetField(ref showFilter, value, nameof(ShowFilter));
    }

    public bool AllowMultipleSelection => selectionStrategy.AllowMultipleSelection;

    public virtual bool AllowDragDrop { get; }

    [NotNull]
    public IEnumerable<INode<TElement>> Nodes
    {
      get => nodes ?? Enumerable.Empty<INode<TElement>>();
      [param: CanBeNull]
      set
      {
        // Because nodes always stores a copy made below, this matches only when both are null. Any
        // non-null assignment, even of the same collection, rebuilds the items.
        if (Equals(nodes, value))
          return;

        // The copy enumerates the caller's sequence once, and later changes to that sequence do
        // not affect the tree.
        var newNodes = value?.ToList();
        // Children are preloaded before the items are synced, so the sync already sees the loaded
        // children.
        if (PreloadLazyNodes && newNodes != null)
          PreloadChildren(newNodes);

        nodes = newNodes;
        UpdateTreeItems();

        // A selection requested before any nodes existed is applied once to the first items.
        if (initiallySelectedElement != null && newNodes != null)
        {
          var element = initiallySelectedElement;
          // The pending element is cleared before it is assigned. That way the setter takes the
          // normal search path, and the getter reports the real selection from then on.
          initiallySelectedElement = null;
          SelectedElement = element;
        }

        OnPropertyChanged(nameof(Nodes));
      }
    }

    [CanBeNull]
    public TElement SelectedElement
    {
      // Before any nodes exist, this returns the pending element, so a caller reads back what it
      // set.
      get => initiallySelectedElement ?? SelectedNodes.FirstOrDefault()?.Object;
      [param: CanBeNull]
      set
      {
        if (nodes == null)
        {
          initiallySelectedElement = value;
          return;
        }

        // FindItem also searches children hidden by the filter, because it walks AllChildren.
        var matchingItem = value == null ? null : FindItem(itemHandler.Items, value);
        // A null value, or an element not found in the tree, clears the selection instead of
        // keeping the old one.
        if (matchingItem == null)
        {
          itemHandler.ClearSelection();
          SetSelectedItems(Enumerable.Empty<ITreeItemViewModel>());
          return;
        }

        // The order matters. The handler marks the element, its ancestors are expanded, and the
        // view refreshes so the row exists before the selection is pushed to it.
        itemHandler.SetSelectedElements(new[] { value });
        ExpansionHandler.ExpandParentItems(matchingItem);
        RefreshRequested?.Invoke();
        SetSelectedItems(new[] { matchingItem });
      }
    }

    [NotNull]
    public IEnumerable<TElement> SelectedElements => SelectedNodes.Select(n => n.Object);

    [CanBeNull]
    public INode<TElement> SelectedNode => SelectedNodes.FirstOrDefault();

    [NotNull]
    public IEnumerable<INode<TElement>> SelectedNodes => selectedItems?.Select(TreeControlExtensions.GetNode<TElement>) ?? Enumerable.Empty<INode<TElement>>();

    [CanBeNull]
    protected internal ITreeItemViewModel SelectedItem => selectedItems?.FirstOrDefault();

    /// <summary>
    /// Bound two ways to the tree control's selected items.
    /// </summary>
    public IEnumerable<object> SelectedItems
    {
      [NotNull]
      get => selectedItems ?? Enumerable.Empty<object>();
      [param: CanBeNull]
      set
      {
        var newSelectedItems = value?.Cast<ITreeItemViewModel>().ToList();
        // Comparing without regard to order stops the view's echo of a selection it received from
        // raising the events a second time.
        if (SelectedItems.UnorderedEquals(newSelectedItems ?? Enumerable.Empty<ITreeItemViewModel>()))
          return;

        // Node state moves from the old items to the new ones before the field is replaced,
        // because the handler needs both lists.
        SelectionHandler.SetNodeStateSelection(selectedItems, newSelectedItems);
        selectedItems = newSelectedItems;
        RaiseSelectionChangedEvents();
      }
    }

    /// <summary>
    /// Sets the selection from code and tells the view, unlike the SelectedItems setter that the view calls.
    /// </summary>
    internal void SetSelectedItems(IEnumerable<ITreeItemViewModel> newSelectedItems)
    {
      var newSelected = (newSelectedItems ?? Enumerable.Empty<ITreeItemViewModel>()).ToList();
      if (SelectedItems.UnorderedEquals(newSelected))
        return;

      SelectionHandler.SetNodeStateSelection(selectedItems, newSelected);
      selectedItems = newSelected;
      OnPropertyChanged(nameof(SelectedItems));
      RaiseSelectionChangedEvents();
    }

    private void RaiseSelectionChangedEvents()
    {
      // Listeners receive the lazily projected SelectedNodes of the current selection.
      SelectionChanged?.Invoke(this, SelectedNodes);
      OnPropertyChanged(nameof(SelectedElement));
      OnPropertyChanged(nameof(SelectedElements));
      OnPropertyChanged(nameof(SelectedNode));
      OnPropertyChanged(nameof(SelectedNodes));
    }

    public virtual IEnumerable<MenuItemModel> CollectContextMenuItems()
    {
      var menuItems = new List<MenuItemModel>();
      SelectedNode?.CollectContextMenuItems(menuItems);
      return menuItems;
    }

    /// <summary>
    /// Returns true only when Activated was raised. It returns false when nothing is selected or
    /// when the item was toggled instead.
    /// </summary>
    internal bool RaiseActivated()
    {
      if (!SelectedItems.Any())
        return false;

      // Activating an expandable item toggles it instead of raising Activated, unless its node asks otherwise.
      var item = SelectedItem;
      // For example, a collapsed item with children and ExpandCollapseOnActivate set becomes
      // expanded, the view is refreshed, and false is returned.
      if (item != null && item.Expandable && item.ExpandCollapseOnActivate)
      {
        ExpandCollapse(item, !item.Expanded);
        RefreshRequested?.Invoke();
        return false;
      }

      Activated?.Invoke(SelectedNodes);
      return true;
    }

    public void ExpandCollapse(ITreeItemViewModel item, bool expand)
    {
      // The expanded state is set first, so the rebuild below keeps the item open.
      item.SetExpanded(expand);

      // A full rebuild is needed only when this expand triggers a first lazy load.
      if (expand && itemHandler.LazyLoadChildren(item))
      {
        // Loading the child nodes here lets UpdateTreeItems create items for them.
        item.GetNode<TElement>().GetChildNodes();
        UpdateTreeItems();
      }
    }

    public void ExpandAll()
    {
      ExpansionHandler.ExpandCollapseRecursively<TElement>(itemHandler.Items, true, ExpandSingleRootNode);
      RefreshRequested?.Invoke();
    }

    public void CollapseAll()
    {
      ExpansionHandler.ExpandCollapseRecursively<TElement>(itemHandler.Items, false, ExpandSingleRootNode);
      RefreshRequested?.Invoke();
    }

    public void ShowSelection()
    {
      // Invoke runs the request on the UI thread, so ShowSelection may be called from another
      // thread.
      Application.Instance.Invoke(() => ScrollToSelectionRequested?.Invoke());
    }

    /// <summary>
    /// Maps a grid row index to its item, then applies the same rule as the item overload.
    /// </summary>
    public bool IsMultiSelectable(int rowIndex) => IsMultiSelectable(itemHandler.Items.GetTreeGridItem(rowIndex));

    /// <summary>
    /// The strategy gets a read-only copy of the current selection, or null when nothing has been
    /// selected yet.
    /// </summary>
    public bool IsMultiSelectable(ITreeItemViewModel item) => selectionStrategy.CanMultiSelect(selectedItems?.ToList().AsReadOnly(), item);

    public string FilterPlaceholderText => "Filter";

    public string FilterText
    {
      get => filterText;
      set
      {
        // The comparison ignores case, so changing "Foo" to "foo" neither refilters nor refreshes.
        if (SetField(ref filterText, value, StringComparer.OrdinalIgnoreCase, nameof(FilterText)))
        {
          lock (treeItemsCollectionLock)
          {
            itemHandler.OnFilterTextChanged(filterText);
          }
          RefreshRequested?.Invoke();
        }
      }
    }

    public void Focus() => FocusRequested?.Invoke();

    private void UpdateTreeItems()
    {
      // The refresh is raised before the selection is pushed so the view already holds the new items.
      lock (treeItemsCollectionLock)
      {
        // Filtering runs after the sync, so newly added items are filtered too.
        itemHandler.SyncItemsWithNodes(nodes);
        itemHandler.FilterItems(filterText);
        if (ExpandSingleRootNode)
          ExpansionHandler.ExpandSingleRootItem(itemHandler.Items);
        RefreshRequested?.Invoke();
        // The selection is pushed while the lock is still held, so it refers to items from this
        // rebuild.
        SetSelectedItems(itemHandler.GetSelectedItems());
      }
    }

    /// <summary>
    /// Walks the whole subtree depth first. HasChildren with loadLazyChildren set loads each lazy
    /// level before it recurses into that level.
    /// </summary>
    private static void PreloadChildren(IEnumerable<INode<TElement>> nodesToLoad)
    {
      foreach (var node in nodesToLoad)
      {
        if (node.HasChildren(loadLazyChildren: true))
          PreloadChildren(node.GetChildNodes());
      }
    }

    [CanBeNull]
    private static ITreeItemViewModel FindItem(IEnumerable<ITreeItemViewModel> items, TElement element)
    {
      foreach (var item in items)
      {
        if (ReferenceEquals(item.GetNode<TElement>()?.Object, element))
          return item;
        var found = FindItem(((TreeItemViewModel)item).AllChildren, element);
        if (found != null)
          return found;
      }
      return null;
    }
  }
}
