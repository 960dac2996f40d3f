/*
 * Binds a tree grid to a TreeViewModel and keeps items, columns, selection, expand and collapse,
 * refreshes, focus and context menu in step. Init must run before the control is used, because it
 * sets every field and handler the other methods rely on. Selection flows both ways through a
 * binding on SelectedItems. The last user selection is cached so it can be reapplied after
 * expanding a node or on the view model's request. Mouse and keyboard handler objects call back
 * into RaiseActivated, RaiseBeginDragDrop and HandleArrowKeys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Tree
{
	public class TreeControl<TElement> : TreeControlBase
		where TElement : class
	{
		private TreeViewModel<TElement> viewModel;
		private TreeControlMouseHandler<TElement> mouseHandler;
		private TreeControlKeyboardHandler keyboardHandler;
		private DualBinding<IEnumerable<object>> selectedItemsBinding;
		private IList<ITreeItemViewModel> selectedItemsCache = new List<ITreeItemViewModel>();

		public event EventHandler<Eto.Forms.MouseEventArgs> BeginDragDrop;

		/// <summary>
		/// Joins the control to its view model: the items, the columns, the mouse and keyboard
		/// handlers, and the two-way binding of the selected items.
		/// </summary>
		public void Init(TreeViewModel<TElement> treeViewModel, IEnumerable<ITreeColumn> columns)
		{
			viewModel = treeViewModel;
			DataContext = viewModel;
			// The mouse handler must exist before InitColumns runs, because every column is given
			// it.
			mouseHandler = new TreeControlMouseHandler<TElement>(this, viewModel);
			keyboardHandler = new TreeControlKeyboardHandler(this, viewModel, new KeysPressedProvider());
			InitColumns(columns);
			DataStore = viewModel.Items;

			viewModel.RefreshRequested += OnRefreshRequested;
			viewModel.ScrollToSelectionRequested += ScrollToSelection;
			viewModel.FocusRequested += () => Focus();
			viewModel.RestoreSelectionRequested += RestoreSelectedItemsCache;
			viewModel.PropertyChanged += OnViewModelPropertyChanged;
			viewModel.SelectionChanged += OnSelectedNodesChanged;
			SelectionChanged += OnSelectionChanged;
			Collapsed += OnCollapsed;
			Expanded += OnExpanded;
			Activated += OnActivated;
			selectedItemsBinding = this.BindDataContext<TreeControl<TElement>, TreeViewModel<TElement>, IEnumerable<object>>(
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
			{
				ScrollToRow(SelectedRow);
			}
		}

		private void InitColumns(IEnumerable<ITreeColumn> columns)
		{
			var treeColumns = columns.ToList();
			foreach (var column in treeColumns)
			{
				column.Init(mouseHandler);
				var gridColumn = new GridColumn
				{
					DataCell = (Cell)column,
					HeaderText = column.HeaderText
				};
				// Columns without a width are left to auto-size, and a given width is truncated to
				// an int.
				if (column.Width != null)
				{
					gridColumn.AutoSize = false;
					gridColumn.Width = (int)column.Width.Value;
				}

				gridColumn.Resizable = column.Resizable;
				gridColumn.Sortable = false;

				Columns.Add(gridColumn);
			}

			AllowColumnReordering = false;
			// The header row is shown only if at least one column has header text.
			ShowHeader = treeColumns.Any(c => !string.IsNullOrEmpty(c.HeaderText));
		}

		internal void RaiseBeginDragDrop(Eto.Forms.MouseEventArgs e)
		{
			// A drag starts only when something is selected and every selected node is draggable.
			if (viewModel.SelectedNodes.Any())
			{
				if (viewModel.SelectedNodes.All(n => n.IsDraggable))
					BeginDragDrop?.Invoke(this, e);
			}
		}

		internal void HandleArrowKeys(object sender, KeyEventArgs e)
		{
			switch (e.Key)
			{
				case Keys.Up:
					keyboardHandler.SelectPreviousItem(e.Shift);
					e.Handled = true;
					break;

				case Keys.Down:
					keyboardHandler.SelectNextItem(e.Shift);
					e.Handled = true;
					break;

				case Keys.Left:
				case Keys.Right:
					keyboardHandler.TryNavigation(e);

					// Left and Right try navigation first and fall back to expanding or collapsing
					// only if navigation left the key unhandled.
					if (!e.Handled)
						keyboardHandler.TryExpandCollapse(sender, e);
					break;
			}
		}

		internal void RaiseActivated()
		{
			OnActivated(new TreeGridViewItemEventArgs(SelectedItem));
		}

		protected override void OnLoadComplete(EventArgs e)
		{
			base.OnLoadComplete(e);
			ScrollToSelection();
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// Changes raised by a refresh skip the cache, so reloading the data does not overwrite
			// the last user selection.
			if (e is RefreshEventArgs) return;
			selectedItemsCache = SelectedItems.Cast<ITreeItemViewModel>().ToList();
		}

		private void OnCollapsed(object sender, TreeGridViewItemEventArgs e)
		{
			viewModel.ExpandCollapse((ITreeItemViewModel)e.Item, false);
			ReloadItem(e.Item);
			// Once the collapsed node's children lose their rows, the control's remaining
			// selection is pushed back to the view model.
			selectedItemsBinding.SetSource();
		}

		private void OnExpanded(object sender, TreeGridViewItemEventArgs e)
		{
			viewModel.ExpandCollapse((ITreeItemViewModel)e.Item, true);
			RestoreSelectedItemsCache();
		}

		private void OnActivated(object sender, TreeGridViewItemEventArgs e)
		{
			// The item is reloaded only when the view model's RaiseActivated returns false. Focus
			// is read before the reload and restored after it.
			if (e.Item != null && !viewModel.RaiseActivated())
			{
				var hasFocus = HasFocus;
				ReloadItem(e.Item);
				if (hasFocus)
				{
					Focus();
				}
			}
		}

		private void UpdateContextMenu(IEnumerable<INode<TElement>> selectedNodes)
		{
			var menuItemModels = viewModel.CollectContextMenuItems(selectedNodes.FirstOrDefault()).ToList();
			// The menu is built from the first selected node only, and it is assigned on the UI
			// thread through Application.Instance.Invoke.
			Application.Instance.Invoke(() => ContextMenu = ContextMenuUtils.BuildContextMenu(menuItemModels));
		}

		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(viewModel.SelectedItems))
				SelectedRows = this.GetRowIndexes(viewModel.SelectedItems.Cast<ITreeItemViewModel>());
		}

		private void RestoreSelectedItemsCache()
		{
			if (selectedItemsCache.Any()) SelectedRows = this.GetRowIndexes(selectedItemsCache);
		}

		private void OnRefreshRequested()
		{
			Application.Instance.Invoke(() =>
			{
				bool hasFocus = HasFocus;
				ReloadData();
				if (hasFocus)
				{
					Focus();
				}
				// Raises SelectionChanged with a RefreshEventArgs so listeners hear of the reload
				// while the selection cache stays untouched.
				OnSelectionChanged(new RefreshEventArgs());

				UpdateLayout();
			});
		}

		private void OnSelectedNodesChanged(object sender, IEnumerable<INode<TElement>> nodes)
		{
			UpdateContextMenu(nodes);
		}

		private class RefreshEventArgs : EventArgs
		{
		}
	}
}
