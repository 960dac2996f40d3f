using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Controls.Tree
{
    /// <summary>
    /// Tree grid that mirrors a TreeViewModel and keeps selected item view models in a cache so the
    /// selection survives collapse, expand and refresh.
    /// </summary>
    public class TreeControl<TElement, TItemViewModel> : TreeControlBase
    where TElement : class
    where TItemViewModel : ITreeItemViewModel, new()
    {
        private TreeViewModel<TElement, TItemViewModel> viewModel;
        private TreeControlMouseHandler<TElement, TItemViewModel> mouseHandler;
        private TreeControlKeyboardHandler keyboardHandler;
        /// <summary>
        /// Holds item view models rather than rows, because row indexes shift when items are
        /// collapsed or reloaded.
        /// </summary>
        private IList<ITreeItemViewModel> selectedItemsCache = new List<ITreeItemViewModel>();
        private IList<ITreeColumn> columnSpecs = new List<ITreeColumn>();
        private DualBinding<IEnumerable<object>> selectedItemsBinding;

        public event EventHandler<MouseEventArgs> BeginDragDrop;

        /// <summary>
        /// Joins the control to its view model: the items, the columns, the mouse and keyboard
        /// handlers, and the two-way binding of the selected items.
        /// </summary>
        public void Init(TreeViewModel<TElement, TItemViewModel> treeViewModel, IEnumerable<ITreeColumn> columns)
        {
            viewModel = treeViewModel;
            DataContext = viewModel;
            mouseHandler = new TreeControlMouseHandler<TElement, TItemViewModel>(this, viewModel);
            keyboardHandler = new TreeControlKeyboardHandler(this, viewModel, new KeysPressedProvider());
            AllowMultipleSelection = viewModel.AllowMultipleSelection;
            InitColumns(columns);
            DataStore = viewModel.Items;

            viewModel.RefreshRequested += OnRefreshRequested;
            viewModel.ScrollToSelectionRequested += ScrollToSelection;
            viewModel.FocusRequested += () => Focus();
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
            SelectionChanged += OnSelectionChanged;
            Collapsing += OnCollapsing;
            Collapsed += OnCollapsed;
            Expanded += OnExpanded;
            Activated += OnActivated;
            selectedItemsBinding = this.BindDataContext<TreeControl<TElement, TItemViewModel>, TreeViewModel<TElement, TItemViewModel>, IEnumerable<object>>(
                t => t.SelectedItems,
                vm => vm.SelectedItems);
        }

        public override void ClearSelection()
        {
            SelectedItem = null;
        }

        public override void ScrollToSelection()
        {
            if (SelectedRow != -1)
                ScrollToRow(SelectedRow);
        }

        // Methods that build the TreeControl itself based on the viewModel
        private void InitColumns(IEnumerable<ITreeColumn> columns)
        {
            // The specs are kept in the same order as the grid columns, because
            // UpdateColumnVisibility pairs the two lists by position.
            columnSpecs = columns.ToList();

            foreach (var currentSpec in columnSpecs)
            {
                // Each spec gets the mouse handler before its cell is added, so the mouse handler
                // must already exist when this runs.
                currentSpec.Init(mouseHandler);

                // The spec is cast straight to Cell, so every column spec must also derive from an
                // Eto Cell or the cast throws.
                var gridColumn = new GridColumn
                {
                    DataCell = (Cell) currentSpec,
                    HeaderText = currentSpec.HeaderText.ToString(),
                    Resizable = currentSpec.Resizable,
                    Editable = currentSpec.Editable,
                    Sortable = false,
                    Visible = currentSpec.GetVisibility?.Invoke() ?? true
                };

                // A missing width counts as auto size; otherwise the width is used as pixels and
                // Relative columns also take up the leftover space.
                if (currentSpec.Width == null || currentSpec.Width.WidthType == WidthType.SizeToContent)
                {
                    gridColumn.AutoSize = true;
                }
                else
                {
                    gridColumn.Width = (int) currentSpec.Width.Value;
                    gridColumn.Expand = currentSpec.Width.WidthType == WidthType.Relative;
                }

                Columns.Add(gridColumn);

            }

            // Adorners are set up only after all columns are added.
            SetupAdorners();

            // The header is hidden when every column's header text is empty.
            ShowHeader = columnSpecs.Any(c => !c.HeaderText.IsEmpty);
        }

        //Methods that are called from the MouseHandler
        //Some of them are public to keep the logic somewhat decoupled but should not be called
        //From outside of this class or its handlers

        internal void RaiseBeginDragDrop(MouseEventArgs e)
        {
            // A drag starts only when there is at least one selected node and every selected node
            // is draggable.
            if (viewModel.SelectedNodes.Any())
            {
                if (viewModel.SelectedNodes.All(n => n.IsDraggable))
                    BeginDragDrop?.Invoke(this, e);
            }
        }

        //Methods that are called from the KeyboardHandler
        //Some of them are public to keep the logic somewhat decoupled but should not be called
        //From outside of this class or its handlers

        internal void HandleArrowKeys(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Keys.Left:
                case Keys.Right:
                    // Navigation gets the first try; expand or collapse runs only when navigation
                    // did not handle the key.
                    keyboardHandler.TryNavigation(e);
                    if (!e.Handled)
                        keyboardHandler.TryExpandCollapse(sender, e);

                    break;
                case Keys.Up:
                    keyboardHandler.SelectPreviousItem(e.Shift);
                    e.Handled = true;
                    break;
                case Keys.Down:
                    keyboardHandler.SelectNextItem(e.Shift);
                    e.Handled = true;
                    break;
            }
        }

        internal void RaiseActivated()
        {
            OnActivated(new TreeGridViewItemEventArgs(SelectedItem));
        }


        // Misc class specific methods
        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            ScrollToSelection();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            // A refresh raises this with RefreshEventArgs, and returning keeps the cache from the
            // reload instead of overwriting it.
            if (e is RefreshEventArgs)
                return;

            //Saving the items by itemModel instead of TreeItem, because the treeItem are (possibly) recreated
            //After making a new column visible/invisible
            //TLDR; the TreeItem count would be wrong when saving by TreeItem
            selectedItemsCache = SelectedItems.Cast<ITreeItemViewModel>().ToList();
        }

        private void OnCollapsing(object sender, TreeGridViewItemCancelEventArgs e)
        {
            // Runs only when the collapsing item contains a selected descendant, because those
            // rows are about to disappear.
            if (TreeControlExtensions.GetAllChildItems((ITreeItemViewModel) e.Item).Intersect(SelectedItems).Any())
            {
                // The cache is refreshed only when something is selected, so an empty selection
                // keeps the cache taken earlier.
                if (SelectedItems.Any())
                    selectedItemsCache = SelectedItems.Cast<ITreeItemViewModel>().ToList();

                // Unhooked while clearing, so the emptied selection does not overwrite the cache
                // that OnExpanded restores later.
                SelectionChanged -= OnSelectionChanged;
                viewModel.SetSelectedItems(Enumerable.Empty<ITreeItemViewModel>());
                SelectionChanged += OnSelectionChanged;
            }
        }

        private void OnCollapsed(object sender, TreeGridViewItemEventArgs e)
        {
            using var measurement = PerformanceLogger.Measure(302, "Collapsing an item in the 'Tree Control'");

            viewModel.ExpandCollapse((ITreeItemViewModel) e.Item, false);
        }

        private void OnExpanded(object sender, TreeGridViewItemEventArgs e)
        {
            using var measurement = PerformanceLogger.Measure(301, "Expanding an item in the 'Tree Control'");

            viewModel.ExpandCollapse((ITreeItemViewModel) e.Item, true);
            // Restored after the view model expands, so that rows exist for the cached items.
            RestoreSelectedItemsCache();
        }

        private void OnActivated(object sender, TreeGridViewItemEventArgs e)
        {
            if (e.Item == null)
                return;

            // When the view model handles activation, the item is not reloaded.
            if (viewModel.RaiseActivated()) return;

            var hadFocus = HasFocus;
            ReloadItem(e.Item);

            //Preserve Focus when reloading.
            if (hadFocus)
                Focus();
        }

        // MenuStuff
        private void OnContextMenuRequested(object sender, IEnumerable<INode<TElement>> nodes) => UpdateContextMenu();

        public void ShowContextMenu()
        {
            // Returns early when context menus are not supported, so no menu is built or shown.
            if (!viewModel.SupportsContextMenu) return;

            UpdateContextMenu();
            // The following 2 lines work around an Eto issue where the binding used by BindableExtensions.BindDataContext
            // prevents the context menu from being disposed properly (which in turn prevents the window with the menu from being disposed properly)
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                selectedItemsBinding.Unbind();
            // Only on macOS, the selection binding is removed around showing the menu and then
            // created again afterwards.
            Application.Instance.Invoke(() => ContextMenu?.Show(this));
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))    
                // Automatically create the 2-way binding from the TreeControl into the ViewModel
                // Doing this manually prevents Eto from updating the ViewModel when the selection changes
                selectedItemsBinding = this.BindDataContext<TreeControl<TElement, TItemViewModel>, TreeViewModel<TElement, TItemViewModel>, IEnumerable<object>>(
                    t => t.SelectedItems,
                    vm => vm.SelectedItems);
        }

        private void UpdateContextMenu()
        {
            if (!viewModel.SupportsContextMenu) return;

            var menuItemModels = viewModel.CollectContextMenuItems().ToList();
            var targetContext = GetContextTargetObject();
            Application.Instance.Invoke(() => ContextMenu = ContextMenuUtils.BuildContextMenu(menuItemModels, targetContext));

            object GetContextTargetObject()
            {
                var selectedItems = viewModel.SelectedItems.ToList();
                // Target is the view model when nothing is selected, the single item for one
                // selection, and the list for several.
                return selectedItems.Count switch
                {
                    0 => viewModel,
                    1 => selectedItems[0],
                    _ => selectedItems
                };
            }
        }

        // Handling external changes
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(viewModel.SelectedItems))
                SelectedRows = this.GetRowIndexes(viewModel.SelectedItems.Cast<ITreeItemViewModel>());
        }

        //Handling Expanding and Collapsing
        private void RestoreSelectedItemsCache()
        {
            // Only restores when at least one cached item still has a row, so an empty result does
            // not clear the current selection.
            var indexes = this.GetRowIndexes(selectedItemsCache);
            if (indexes.Any()) SelectedRows = indexes;
        }

        //Handling Column Visibility
        private void UpdateColumnVisibility()
        {
            // Zip pairs the columns with the specs by position, so both must stay in the order
            // InitColumns built them.
            foreach (var (column, columnSpec) in Columns.Zip(columnSpecs, (column, columnSpec) => (column, columnSpec)))
            {
                column.Visible = columnSpec.GetVisibility?.Invoke() ?? true;
            }
        }


        //Other class specific methods
        private void OnRefreshRequested() => Application.Instance.Invoke(() =>
        {
            var hadFocus = HasFocus;

            // Visibility is updated before ReloadData because changing it can recreate the tree
            // items.
            UpdateColumnVisibility();
            ReloadData();

            //Preserve Focus when reloading.
            if (hadFocus)
                Focus();

            // Passes the marker args so that OnSelectionChanged keeps the cache after the reload.
            OnSelectionChanged(new RefreshEventArgs());
            UpdateContentLayout();
        });

        /// <summary>
        /// Marker type used to tell refresh-triggered selection changes apart from user changes.
        /// </summary>
        private class RefreshEventArgs : EventArgs
        {
        }
    }
}
