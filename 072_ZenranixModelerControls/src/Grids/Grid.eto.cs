/*
 * Shows rows of objects in an Eto GridControl, with an optional toolbar stacked above it, all set
 * up by an init action that fills an EtoGridConfig. The rows sit in a FilterCollection that wraps
 * either a RangeObservableCollection (refilled from the supplied getObjects delegate on Refresh)
 * or a store handed in by a subclass. Sort and Filter rebuild that collection's Sort and Filter
 * delegates from the sort column, a caller filter and the toolbar search box text. Grid control
 * events are re-raised as this grid's events, and toolbar button state is recomputed from the
 * selection whenever it, the edit mode or the data changes. Construction must run config, toolbar,
 * then grid control, and Dispose detaches every handler added there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Controls.Grids.Cells;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.Search.ViewModels;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Grids
{
	public class Grid<TObj> : StackLayout, IFocusableObjectContainer where TObj : class
	{
		public event EventHandler<TObj> ActivateRow;
		public event EventHandler<TObj> RowValueChanged;
		public event EventHandler FilterChanged;
		public event EventHandler ToolBarButtonClicked;
		public event EventHandler<IEnumerable<TObj>> SelectionChanged;
		public event EventHandler<KeyEventArgs> KeyPress;
		public event Action<object, DragEventArgs> DragOverItem;
		public event Action<object, DragEventArgs> DragDropOnItem;
		public event EventHandler BatchOperationStarted;
		public event EventHandler BatchOperationFinished;

		/// <summary>
		/// Set only by the public constructor; when a subclass supplies its own store this stays
		/// null and Refresh only updates the toolbar.
		/// </summary>
		private readonly Func<IEnumerable<TObj>> getObjects;
		/// <summary>
		/// Receives the objects from getObjects; Refresh calls Reset on it with a fresh fetch, and
		/// the FilterCollection shown by the grid wraps it.
		/// </summary>
		private readonly RangeObservableCollection<TObj> underlyingCollection;

		private GridControl gridControl;
		private EtoGridConfig<TObj> gridConfig;

		/// <summary>
		/// Caller predicate from SetFilter; Filter combines it with the search text, and null means
		/// no caller filter.
		/// </summary>
		private Func<TObj, bool> filter;
		/// <summary>
		/// Column the rows are ordered by, or null for no column order; set from the config's
		/// initial sort or by a header click.
		/// </summary>
		private IEtoGridColumn sortColumn;
		private bool sortAscending = true;

		/// <summary>
		/// Set in CreateToolBar when a toolbar item is a search box; its text drives Sort and
		/// Filter, and it decides where Focus and first-load focus go.
		/// </summary>
		private SearchBoxViewModel searchBoxViewModel;

		/// <summary>
		/// Scroll request held back while the grid is hidden; OnShown replays it once the grid
		/// becomes visible.
		/// </summary>
		private int? pendingScrollRowIndex;

		/// <summary>
		/// The cast assumes DataStore still holds the FilterCollection assigned in
		/// CreateGridControl.
		/// </summary>
		private FilterCollection<TObj> DataStore
		{
			get => (FilterCollection<TObj>) gridControl.DataStore;
			set => gridControl.DataStore = value;
		}

		/// <summary>
		/// A snapshot list of the rows as currently filtered and sorted, not the underlying
		/// objects.
		/// </summary>
		public IEnumerable<TObj> VisibleItems => DataStore.ToList();

		[CanBeNull]
		public IToolBar ToolBar { get; private set; }

		/// <summary>
		/// Subclasses returning false make OnColumnHeaderClicked return at once, leaving header
		/// clicks to the control.
		/// </summary>
		protected virtual bool UseCustomSorting => true;
		
		public bool HasItems => DataStore.Any();

		public int RowCount => DataStore.Count;

		public bool Editable
		{
			get => gridControl.Editable;
			// Every config column gets the new flag, and the toolbar is refreshed because buttons
			// are enabled only while the grid is editable.
			set
			{
				gridControl.Editable = value;
				foreach (var etoGridColumn in gridConfig.Columns)
				{
					etoGridColumn.IsGridEditable = gridControl.Editable;
				}
				RefreshToolBar();
			}
		}

		public bool AllowMultipleSelection
		{
			get => gridControl.AllowMultipleSelection;
			set => gridControl.AllowMultipleSelection = value;
		}

		public bool EnableVirtualization
		{
			get => gridControl.EnableVirtualization;
			set => gridControl.EnableVirtualization = value;
		}

		public override int Height
		{
			get => gridControl.Height;
			set => gridControl.Height = value;
		}

		/// <summary>
		/// The objects are fetched once here; each Refresh calls getObjects again.
		/// </summary>
		public Grid(Func<IEnumerable<TObj>> getObjects, Action<IEtoGridConfig<TObj>> initAction)
		{
			Validate.ArgumentNotNull(getObjects, nameof(getObjects));

			this.getObjects = getObjects;
			underlyingCollection = new RangeObservableCollection<TObj>();
			underlyingCollection.AddRange(getObjects());

			Init(underlyingCollection, initAction);
		}

		/// <summary>
		/// getObjects and underlyingCollection stay unset, so later refreshes cannot refetch.
		/// </summary>
		protected Grid(IEnumerable<TObj> dataStore, Action<IEtoGridConfig<TObj>> initAction)
		{
			Validate.ArgumentNotNull(dataStore, nameof(dataStore));
			Init(dataStore, initAction);
		}

		/// <summary>
		/// The order is required: CreateToolBar records searchBoxViewModel, which CreateGridControl
		/// checks for focus behaviour, and RefreshToolBar reads the selection from gridControl,
		/// which must exist by then.
		/// </summary>
		private void Init(IEnumerable<TObj> dataStore, Action<IEtoGridConfig<TObj>> initAction)
		{
			Validate.ArgumentNotNull(initAction, nameof(initAction));

			CreateConfig(initAction);
			CreateToolBar();
			CreateGridControl(dataStore);

			Items.Add(new StackLayoutItem(ToolBar as Control, HorizontalAlignment.Stretch, false));
			Items.Add(new StackLayoutItem(gridControl, HorizontalAlignment.Stretch, true));
			RefreshToolBar();
		}

		/// <summary>
		/// The config's button-click event is forwarded as this grid's ToolBarButtonClicked, with
		/// the grid as sender.
		/// </summary>
		private void CreateConfig(Action<IEtoGridConfig<TObj>> initAction)
		{
			gridConfig = new EtoGridConfig<TObj>(this);

			gridConfig.ToolBarButtonClicked += RaiseToolBarButtonClicked;
			initAction(gridConfig);
		}

		private void RaiseToolBarButtonClicked(object sender, EventArgs e)
		{
			ToolBarButtonClicked?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// ToolBar stays null unless the config shows a toolbar and has at least one item; each
		/// item adds itself to this grid, and if several are search boxes the last one is kept.
		/// </summary>
		private void CreateToolBar()
		{
			if (!gridConfig.ShowToolbar || !gridConfig.ToolbarItems.Any())
			{
				return;
			}

			ToolBar = new ToolBar.ToolBar();
			gridConfig.ToolbarItems.ForEach(item => MakeFocusableIfSearchBox(item));

			void MakeFocusableIfSearchBox(IEtoGridToolBarItem<TObj> item)
			{
				item.AddToolBarItem(this);
				if (item is EtoGridToolSearchBox<TObj> searchBox)
				{
					searchBoxViewModel = searchBox.SearchBoxViewModel;
				}
			}
		}

		[SuppressMessage("ReSharper", "ExcessiveIndentation")]
		private void CreateGridControl(IEnumerable<TObj> dataStore)
		{
			gridControl = new GridControl();
			gridControl.CellFormatting += OnCellFormatting;
			gridControl.ColumnHeaderClick += OnColumnHeaderClicked;
			gridControl.CellDoubleClick += OnCellDoubleClick;
			gridControl.CellClick += OnCellClick;
			gridControl.SelectedItemsChanged += OnSelectedItemsChanged;
			gridControl.KeyDown += OnKeyDown;
			gridControl.DragOver += OnDragOver;
			gridControl.DragDrop += OnDragDrop;
			gridControl.Shown += OnShown;
			gridControl.MouseDown += OnMouseDown;

			gridControl.Properties.Add("ElementType", typeof(TObj));

			// Columns whose cell handler can request a commit are hooked to CommitEdit, so the
			// handler can end an edit in progress.
			gridControl.Columns.AddRange(gridConfig.Columns.Select(c =>
			{
				var column = c.CreateGridColumn();
				if (column.DataCell.Handler is IEditableColumnHandler handler)
				{
					handler.CommitEditRequested += OnCellCommitEditRequested;
				}

				return column;
			}));
			// Value changes reported by any config column surface as RowValueChanged.
			gridConfig.Columns.ForEach(column => { column.CellValueChanged += OnCellValueChanged; });

			DataStore = new FilterCollection<TObj>(dataStore);

			if (!gridConfig.EnableSort)
			{
				gridControl.Columns.ForEach(column => { column.Sortable = false; });
			}

			// An initial sort column is applied at once, with the header arrow set to match the
			// configured direction.
			if (gridConfig.InitialSortColumn != null)
			{
				sortColumn = gridConfig.InitialSortColumn;
				sortAscending = gridConfig.InitialSortDirection == EtoSortDirection.Ascending;
				sortColumn.Column.SortDirection = sortAscending
					? EtoSortDirection.Ascending
					: EtoSortDirection.Descending;

				Sort();
			}

			gridControl.FullRowSelect = gridConfig.FullRowSelect;
			gridControl.FrozenColumnCount = gridConfig.FrozenColumnCount;

			gridControl.BatchOperationStarted += OnBatchOperationStarted;
			gridControl.BatchOperationFinished += OnBatchOperationFinished;
			gridControl.AllowDrop = true;
			gridControl.AllowMultipleSelection = gridConfig.MultiSelect;
			gridControl.ShowHeader = gridConfig.ColumnHeadersVisible;
			gridControl.AllowColumnReordering = false;

			// A fixed RowHeight is applied only when no text box column wraps, so wrapped rows can
			// grow.
			var hasTextWrappingEnabledColumns = gridConfig.Columns.Any(column => column is TextBoxEtoGridColumn<TObj> textBoxColumn && textBoxColumn.Wrap);

			if (!hasTextWrappingEnabledColumns)
			{
				gridControl.RowHeight = gridConfig.RowHeight;
			}

			// Style names are joined by spaces and unused ones are empty; for example grid lines
			// without wrapping gives "GridViewStyle GridViewGridLinesStyle " with trailing blanks.
			gridControl.Style = $"{"GridViewStyle"} { (gridConfig.ShowGridLines ? "GridViewGridLinesStyle" : string.Empty)} { (hasTextWrappingEnabledColumns ? "GridViewWrappingTextColumnStyle" : string.Empty)}";

			new EtoGridRightClickBehavior().Attach(gridControl);

			if (gridConfig.AutoSelectFirstRow)
			{
				new EtoGridFirstRowSelectionBehavior().Attach(gridControl);
			}

			// First-row focus is skipped when a search box exists, so OnLoadComplete can leave
			// keyboard focus in the search box.
			var hasSearch = searchBoxViewModel != null;
			if (gridConfig.AutoSelectFirstRow && !hasSearch)
			{
				new EtoGridFirstRowFocusBehavior().Attach(gridControl);
			}

			gridControl.LoadComplete += OnLoadComplete;
		}

		private void OnShown(object sender, EventArgs e)
		{
			// Runs after the Shown event finishes. The pending index is cleared before
			// ScrollToRow, because ScrollToRow stores the row again whenever one is still pending.
			Application.Instance.AsyncInvoke(() =>
			{
				if (pendingScrollRowIndex.HasValue && gridControl.Visible)
				{
					var indexToScrollTo = pendingScrollRowIndex.Value;
					pendingScrollRowIndex = null;
					ScrollToRow(indexToScrollTo);
				}
			});
		}

		private void OnLoadComplete(object sender, EventArgs e)
		{
			// Focuses the toolbar search box when a toolbar exists, then brings the lowest
			// selected row into view.
			ToolBar?.Focus(searchBoxViewModel);
			ScrollToLastSelectedRow();
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			// With no DragDropOnItem handler the drop is ignored and no refresh happens.
			if (DragDropOnItem == null)
			{
				return;
			}

			var cell = gridControl.GetCellAt(e.Location);
			// The item is null when the drop lands outside any cell; afterwards Refresh refetches
			// the objects so changes made by the handler appear.
			DragDropOnItem?.Invoke(cell?.Item, e);
			Refresh();
		}

		private void OnDragOver(object sender, DragEventArgs e)
		{
			// Reset first so a drop is refused unless a DragOverItem handler sets Effects itself.
			e.Effects = DragEffects.None;
			if (DragOverItem == null)
			{
				return;
			}

			var location = gridControl.PointFromScreen(e.Location);
			var cell = gridControl.GetCellAt(location);
			DragOverItem?.Invoke(cell?.Item, e);
		}

		/// <summary>
		/// Colours are applied in a fixed order, so later steps win: defaults, then the item's own
		/// colours, then column overrides, then disabled colours for read-only rows.
		/// </summary>
		void OnCellFormatting(object sender, GridCellFormatEventArgs e)
		{
			void SetCellBackground(GridCellFormatEventArgs args, Color color)
			{
				// Background colours are applied only on Windows; on other platforms every
				// background step here is a no-op.
				if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
				{
					args.BackgroundColor = color;
				}
			}

			void SetCellForeground(GridCellFormatEventArgs args, Color color)
			{
				args.ForegroundColor = color;
			}

			SetCellBackground(e, ColorScheme.Controls.Grid.CellBackgroundDefault);
			SetCellForeground(e, ColorScheme.Text.Default);

			// First throws if the formatted column is missing from the config, so every grid
			// column must come from gridConfig.Columns.
			var col = gridConfig.Columns.First(c => c.Column == e.Column);

			var itemViewModel = e.Item as IGridItem;

			e.Font = col.GetFont(e.Item);

			if (itemViewModel?.TextColor != null)
			{
				SetCellForeground(e, (Color) itemViewModel.TextColor);
			}

			var overridenForeground = col.GetForeColor(e.Item);
			if (overridenForeground != null)
			{
				SetCellForeground(e, (Color) overridenForeground);
			}

			if (itemViewModel?.BackgroundColor != null)
			{
				SetCellBackground(e, (Color) itemViewModel.BackgroundColor);
			}

			var overridenBackground = col.GetBackColor(e.Item);

			if (overridenBackground != null)
			{
				SetCellBackground(e, (Color) overridenBackground);
			}

			if (itemViewModel != null && itemViewModel.IsReadOnly && IsReadonlyCellMarked())
			{
				SetCellBackground(e, ColorScheme.Controls.Common.BackgroundDisabled);
				SetCellForeground(e, ColorScheme.Controls.Common.TextDisabled);
			}

			if (e is CustomGridCellFormatEventArgs customGridCellArgs)
			{
				customGridCellArgs.ToolTip = col.GetToolTip(customGridCellArgs.Item);
			}


			// Always marks every read-only row, Conditional marks them only if some column has a
			// setter, and any other mode marks none.
			bool IsReadonlyCellMarked()
			{
				if (gridConfig.ReadOnlyCellMarkMode == ReadOnlyCellMarkMode.Always)
				{
					return true;
				}

				if (gridConfig.ReadOnlyCellMarkMode == ReadOnlyCellMarkMode.Conditional)
				{
					return gridConfig.Columns.Any(c => c.HasSetter);
				}

				return false;
			}
		}

		private void OnCellValueChanged(object sender, EventArgs e)
		{
			// Raised with the grid control as sender and null arguments.
			RowValueChanged?.Invoke(gridControl, null);
		}

		private void OnCellCommitEditRequested(object sender, EventArgs e)
		{
			CommitEdit();
		}

		/// <summary>
		/// Clicking the current sort column flips direction; clicking another starts ascending on
		/// it. For example, A gives A ascending, A again gives A descending, and then B gives B
		/// ascending.
		/// </summary>
		private void OnColumnHeaderClicked(object sender, GridColumnEventArgs e)
		{
			if (!UseCustomSorting)
			{
				return;
			}

			// The cast assumes every header belongs to a SortableEtoGridColumn.
			var column = (SortableEtoGridColumn) e.Column;

			if (column.Sortable)
			{
				if (sortColumn?.Column == column)
				{
					sortAscending = !sortAscending;
				}
				else
				{
					sortAscending = true;
					sortColumn = gridConfig.Columns.SingleOrDefault(c => c.Column == column);
				}

				column.SortDirection = sortAscending ? EtoSortDirection.Ascending : EtoSortDirection.Descending;

				Sort();
			}

			// The click is marked handled even on a non-sortable column, so the control does no
			// sorting of its own.
			if (e is HandleableGridColumnEventArgs args)
			{
				args.Handled = true;
			}
		}

		private void OnBatchOperationStarted(object sender, EventArgs e)
		{
			BatchOperationStarted?.Invoke(this, EventArgs.Empty);
		}

		private void OnBatchOperationFinished(object sender, EventArgs e)
		{
			BatchOperationFinished?.Invoke(this, EventArgs.Empty);
		}

		// On OSX read-only eto grids ALWAYS scroll to the right. The brute force approach
		// that prevents this from happening is to handle the mouse down event and make use
		// of a property exposed by eto that informs the custom noselect grid not to handle
		// this event. This effectively prevents the horizontal scroll and is really the only
		// way to achieve this.
		// https://github.com/picoe/Eto/wiki/Frequently-Asked-Questions-(Tips-and-Tricks)#gridview-always-scrolls-to-the-right-on-osx
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (!Editable && RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Focus goes to the search box when there is one; otherwise to the grid control.
		/// </summary>
		public override void Focus()
		{
			if (ToolBar != null && searchBoxViewModel != null)
			{
				ToolBar.Focus(searchBoxViewModel);
			}
			else
			{
				FocusGrid();
			}
		}

		public void SetFocusInnerSelection()
		{
			GridUtils.SetFocusInnerSelection(gridControl);
		}

		/// <summary>
		/// Will easely select next the row. If it is last one, it will do nothing
		/// </summary>
		[PublicAPI]
		public void SelectNextRow()
		{
			// Works from the highest selected row and collapses multi-selection to one row; for
			// example, with rows 1 and 3 selected in five rows, only row 4 ends up selected. With
			// nothing selected, row 0 is chosen.
			if (!gridControl.FullRowSelect)
			{
				return;
			}

			var rowCount = DataStore.Count();
			if (rowCount == 0)
			{
				return;
			}

			if (!gridControl.SelectedItems.Any())
			{
				gridControl.SelectRow(0);
				return;
			}

			var selectedRows = gridControl.SelectedRows.Max();
			gridControl.UnselectAll();
			if (selectedRows == rowCount - 1)
			{
				gridControl.SelectRow(selectedRows);
			}
			else if (selectedRows < rowCount - 1)
			{
				gridControl.SelectRow(selectedRows + 1);
			}
		}

		/// <summary>
		/// Will select the previous row. If it is the first row, it will do nothing
		/// </summary>
		[PublicAPI]
		public void SelectPreviousRow()
		{
			// Works from the lowest selected row; with nothing selected it selects the last row,
			// and at row 0 it selects row 0 again.
			if (!gridControl.FullRowSelect)
			{
				return;
			}

			var rowCount = DataStore.Count();
			if (rowCount == 0)
			{
				return;
			}

			if (!gridControl.SelectedItems.Any())
			{
				gridControl.SelectRow(rowCount - 1);
				return;
			}

			var selectedRows = gridControl.SelectedRows.Min();
			gridControl.UnselectAll();
			if (selectedRows == 0)
			{
				gridControl.SelectRow(0);
			}
			else if (selectedRows > 0)
			{
				gridControl.SelectRow(selectedRows - 1);
			}
		}

		public void CommitEdit()
		{
			gridControl.CommitEdit();
		}

		protected internal void RefreshToolBar()
		{
			// Only ButtonViewModel items are updated; visibility follows the selection, and a
			// button is enabled only while the grid is editable and IsEnabled succeeds.
			if (!gridConfig.ShowToolbar || !gridConfig.ToolbarItems.Any())
			{
				return;
			}

			var selectedItems = GetSelectedItems();

			foreach (var item in gridConfig.ToolbarItems)
			{
				if (item.ToolBarItemViewModel is ButtonViewModel buttonViewModel)
				{
					buttonViewModel.Visible = item.IsVisible(selectedItems);

					if (Editable)
					{
						var result = item.IsEnabled(selectedItems);

						if (result.Successful)
						{
							buttonViewModel.Enabled = true;
							// With caption "Delete" and shortcut text "Del" the tooltip reads
							// "Delete (Del)"; a failed check instead puts the error message in the
							// parentheses.
							buttonViewModel.ToolTip = string.IsNullOrEmpty(item.ShortcutKeyText) ? item.Caption : item.Caption.Concat(" (" + item.ShortcutKeyText + ")");
						}
						else
						{
							buttonViewModel.Enabled = false;
							buttonViewModel.ToolTip = item.Caption.Concat(" (", result.ErrorMessage, ")");
						}
					}
					else
					{
						// The tooltip is left as it was while the grid is read-only.
						buttonViewModel.Enabled = false;
					}
				}
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Keys are ignored while a cell is being edited, so typing into an editor never
			// triggers toolbar shortcuts.
			if (!(sender is GridControl grid) || grid.IsEditingItem || e.KeyData == Keys.None)
			{
				return;
			}

			// The first toolbar item with a matching shortcut takes the key; if that item is
			// disabled or not a button, the key is swallowed and KeyPress is not raised.
			var toolbarIndex = gridConfig.ToolbarItems.IndexOf(i => i.ShortcutKey == e.KeyData);

			if (toolbarIndex >= 0)
			{
				var item = gridConfig.ToolbarItems[toolbarIndex];

				if (item.ToolBarItemViewModel.Enabled)
				{
					if (item.ToolBarItemViewModel is ButtonViewModel buttonViewModel)
					{
						buttonViewModel.Command.Execute(sender);
						e.Handled = true;
					}
				}
			}
			else
			{
				KeyPress?.Invoke(this, e);
			}
		}

		private void OnCellClick(object sender, GridCellMouseEventArgs e)
		{
			// Clear selection when clicking on empty spaces in the grid
			if (e.Row == -1 && e.Item != null)
			{
				gridControl?.UnselectAll();
			}
		}

		private void OnCellDoubleClick(object sender, GridCellMouseEventArgs e)
		{
			// Non-row items, and cells edited in place by a click, do not activate the row.
			TObj rowContent = e.Item as TObj;
			if (rowContent == null)
			{
				return;
			}

			if (!ColumnSupportsDoubleClick(e.GridColumn))
			{
				return;
			}

			// An enabled toolbar button bound to Enter takes precedence; ActivateRow is raised
			// only when no such button is available.
			var editButtonViewModel = GetEditButtonViewModel();

			if (editButtonViewModel != null)
			{
				editButtonViewModel.Command.Execute(sender);
			}
			else
			{
				ActivateRow?.Invoke(this, rowContent);
			}

			e.Handled = true; //this is needed when user presses combobox arrow, so that nothing else happens.
		}

		/// <summary>
		/// Finds the first toolbar item whose shortcut is Enter; returns null when it is disabled
		/// or not a button.
		/// </summary>
		private ButtonViewModel GetEditButtonViewModel()
		{
			var editButtonIndex = gridConfig.ToolbarItems.IndexOf(i => i.ShortcutKey == Keys.Enter);
			if (editButtonIndex >= 0)
			{
				var item = gridConfig.ToolbarItems[editButtonIndex];
				if (item.ToolBarItemViewModel.Enabled)
				{
					if (item.ToolBarItemViewModel is ButtonViewModel buttonViewModel)
					{
						return buttonViewModel;
					}
				}
			}

			return null;
		}

		private static bool ColumnSupportsDoubleClick(GridColumn column)
		{
			// False only for editable columns that are check boxes or highlighting text cells
			// bound with a setter.
			return !(column.Editable && (column is IEtoCheckBoxColumn || 
				(column.DataCell is HighlightingTextBoxCell cell 
				 && cell.Binding is DelegateBinding<TObj, string> binding 
				 && binding.SetValue != null)));
		}

		private void OnSelectedItemsChanged(object sender, EventArgs e)
		{
			// The toolbar is refreshed first, so SelectionChanged handlers see button states that
			// match the new selection.
			RefreshToolBar();
			if (sender is GridView gridView)
			{
				SelectionChanged?.Invoke(this, gridView.SelectedItems.Cast<TObj>());
			}
		}

		// Menu items returned from MenuItemTree.GetSubMenu() need to be bound
		// to the singleton target context object.
		// We can't simply bind Grid<TObj>.DataContext to the target context object,
		// because a grid would rely on that property being dynamic, but it is not.
		public void UpdateContextMenu(IReadOnlyCollection<MenuItemModel>? menuItemModels)
		{
			object GetTargetContext()
			{
				// No selection targets the DataContext (or the grid itself if that is null), one
				// selected row targets that item, and several target the list.
				var selection = GetSelectedItems();
				return selection.Count switch
				{
					0 => DataContext ?? this,
					1 => selection[0],
					_ => selection
				};
			}

			var target = GetTargetContext();
			ContextMenu = ContextMenuUtils.BuildContextMenu(menuItemModels, target);
		}

		/// <summary>
		/// Context menu from button definitions: a menu item per command button (its text, enabled
		/// state and action), a separator per ButtonSeparator.
		/// </summary>
		public void SetContextMenu(IEnumerable<Buttons.ButtonDefinition> buttonDefinitions)
		{
			var contextMenu = new ContextMenu();
			// Definitions that are neither separators nor command buttons are skipped; Enabled is
			// copied once, when the menu is built.
			foreach (var buttonDefinition in buttonDefinitions)
			{
				if (buttonDefinition is Buttons.ButtonSeparator)
				{
					contextMenu.Items.Add(new SeparatorMenuItem());
				}
				else if (buttonDefinition is Buttons.CommandButtonDefinition commandButton)
				{
					var menuItem = new ButtonMenuItem { Text = commandButton.Text, Enabled = commandButton.Enabled };
					menuItem.Click += (_, _) => commandButton.Action();
					contextMenu.Items.Add(menuItem);
				}
			}
			ContextMenu = contextMenu;
		}

		public void SetSelection(TObj selectedObject)
		{
			if (!gridControl.FullRowSelect)
			{
				return;
			}

			// The selection is cleared first, so an object not in the visible rows leaves nothing
			// selected.
			gridControl.UnselectAll();

			var indexOfItemToSelect = DataStore.IndexOf(selectedObject);
			if (indexOfItemToSelect != -1)
			{
				gridControl.SelectRow(indexOfItemToSelect);
			}
		}

		internal void SetFocusOnFirstEditableCell()
		{
			// Does nothing unless at least one row is selected.
			if (!gridControl.SelectedRows.Any())
			{
				return;
			}

			FocusGrid();
		}

		internal bool CanMoveUp(object obj)
		{
			var dataStore = DataStore;
			var idx = DataStore.IndexOf(obj);
			// Moving is allowed only with no sort and no filter active; idx > 0 rules out both the
			// first row and an object not found (-1).
			return dataStore.Sort == null && dataStore.Filter == null && idx > 0;
		}

		internal bool CanMoveDown(object obj)
		{
			var dataStore = DataStore;
			var idx = DataStore.IndexOf(obj);
			// With five rows, index 4 cannot move down and neither can a missing object.
			return dataStore.Sort == null && dataStore.Filter == null && idx != -1 && idx < RowCount - 1;
		}

		/// <summary>
		/// Refreshes the underlying collection and REDEFINES the DataStore (instead of reloading the entire gridview, 
		/// so that entire data is reloaded correctly when new data source is bound to the grid (i.e
		/// rather than refreshing collection of old items lists).
		/// </summary>
		public void Refresh()
		{
			if (getObjects != null)
			{
				// The reload keeps the selection: selected items that are still present (matched
				// by equality) are selected again afterwards.
				PerformActionAndKeepSelection(() =>
				{
					underlyingCollection.Reset(getObjects());
					RefreshItems();
				});
			}

			RefreshToolBar();
		}

		/// <summary>
		/// Fetches the objects again and reloads the rows; the name the grid's owners call Refresh by.
		/// </summary>
		public void ReloadObjects() => Refresh();

		[PublicAPI]
		public void RefreshItems()
		{
			// Reattaches the handler and raises SelectionChanged once with the current selection.
			void MonitorSelectionEvents()
			{
				gridControl.SelectedItemsChanged += OnSelectedItemsChanged;
				SelectionChanged?.Invoke(this, GetSelectedItems());
			}

			void StopMonitoringSelectionEvents()
			{
				gridControl.SelectedItemsChanged -= OnSelectedItemsChanged;
			}

			// In cell-selection mode the selection handler is detached during the reload, so the
			// reload raises no selection events; the finally block reattaches it even if the
			// reload throws.
			if (!gridControl.FullRowSelect)
			{
				StopMonitoringSelectionEvents();
			}

			try
			{
				// The range covers every visible row, for example 0..9 for ten rows.
				gridControl.ReloadData(new Range<int>(0, RowCount - 1));
				gridControl.UpdateBindings(BindingUpdateMode.Destination);

				// If the grid itself has focus and it has just lost a row,
				// we must re-focus the grid to avoid auto-focusing the row
				// that occupies the same visual position as the selected one.
				if (HasFocus)
				{
					FocusGrid();
				}
			}
			finally
			{
				if (!gridControl.FullRowSelect)
				{
					MonitorSelectionEvents();
				}
			}
		}

		public TObj GetSelectedItem()
		{
			// Returns the first selected item, or null when nothing is selected.
			return (TObj) gridControl.SelectedItems.FirstOrDefault();
		}

		public IList<TObj> GetSelectedItems()
		{
			return gridControl.SelectedItems.Cast<TObj>().ToList();
		}

		public void SetFilter([CanBeNull] Func<TObj, bool> _filter)
		{
			// Passing null removes only the caller filter; search text still applies.
			filter = _filter;
			Filter();
		}

		public void SelectItem(TObj item, bool selectFirstWhenNull = false)
		{
			SelectItem(obj => Equals(obj, item), selectFirstWhenNull);
		}
		
		protected void SelectItem(Predicate<TObj> predicate, bool selectFirstWhenNull = false)
		{
			// Unlike SetSelection this does not clear the current selection first; when nothing
			// matches, selectFirstWhenNull selects row 0.
			if (!gridControl.FullRowSelect)
			{
				return;
			}
			
			var itemIndex = DataStore.IndexOf(obj => predicate(obj));

			if (itemIndex != -1)
			{
				gridControl.SelectRow(itemIndex);
			}
			else if (selectFirstWhenNull)
			{
				gridControl.SelectRow(0);
			}
		}

		public void SelectItems(IEnumerable<TObj> selection, bool selectFirstWhenNull = false)
		{
			if (!gridControl.FullRowSelect)
			{
				return;
			}

			// Indexes are gathered in the order given, and items not among the visible rows are
			// skipped; the resulting list replaces the selection.
			var selectedIndexes = new List<int>();
			foreach (var selectedItem in selection)
			{
				var selectedIndex = DataStore.IndexOf(obj => Equals(selectedItem, obj));

				if (selectedIndex != -1)
				{
					selectedIndexes.Add(selectedIndex);
				}
			}

			if (selectedIndexes.Count == 0 & selectFirstWhenNull)
			{
				gridControl.SelectedRow = 0;
			}
			else if (selectedIndexes.Count > 0)
			{
			  gridControl.SelectedRows = selectedIndexes;
			}
		}

		internal void Sort()
		{
			var dataStore = DataStore;

			var searchText = searchBoxViewModel?.Text?.Trim();
			var searchableColumns = gridConfig.Columns.Where(column => column is TextBoxEtoGridColumn<TObj> textBoxColumn && textBoxColumn.IsSearchEnabled).ToList();

			// With no sort column and no usable search, the sort is removed and rows keep the
			// underlying order.
			if (sortColumn == null && (string.IsNullOrEmpty(searchText) || !searchableColumns.Any()))
			{
				dataStore.Sort = null;
				return;
			}

			if (!string.IsNullOrEmpty(searchText) && searchableColumns.Any())
			{
				// Only the first term is used for ordering and is captured now, so Sort must run
				// again when the search text changes. For example, with "ab cd", a row whose
				// searchable value is "abc" comes before one with "xab".
				var searchTerms = searchText.Split(" ".ToArray(), StringSplitOptions.RemoveEmptyEntries);
				var firstSearchTerm = searchTerms.FirstOrDefault() ?? "";

				dataStore.Sort = (obj1, obj2) =>
				{
					bool Startsfirst(TObj obj) => searchableColumns.Any(column => column.GetValue(obj) is string value && value.StartsWith(firstSearchTerm, StringComparison.InvariantCultureIgnoreCase));

					if (Startsfirst(obj1) && !Startsfirst(obj2))
					{
						return -1;
					}

					if (!Startsfirst(obj1) && Startsfirst(obj2))
					{
						return 1;
					}
					// Rows tied on the search match fall back to the sort column, or stay equal
					// when there is none.
					return sortColumn == null ? 0 : CompareObjects(obj1, obj2);
				};
			}
			else
			{
				dataStore.Sort = CompareObjects;
			}

			// Null keys sort first; numbers compare as long, floats and DateTimes natively, and
			// anything else by ordinal string. Descending flips the sign, so keys 3 and 5 give -1
			// * -1 = 1 and 5 comes first.
			int CompareObjects(TObj object1, TObj object2)
			{
				var key1 = sortColumn.GetSortKey(object1);
				var key2 = sortColumn.GetSortKey(object2);

				var comparison =
					key1 == null && key2 == null ? 0 :
					key1 == null ? -1 :
					key2 == null ? 1 :
					sortColumn is NumberEtoGridColumn<TObj> ? ((long) key1).CompareTo((long) key2) :
					key1 is float && key2 is float ? ((float) key1).CompareTo((float) key2) :
					key1 is DateTime && key2 is DateTime ? DateTime.Compare((DateTime) key1, (DateTime) key2) :
					string.CompareOrdinal(key1.ToString(), key2.ToString());

				return comparison * (sortAscending ? 1 : -1);
			}
		}

		internal void Filter()
		{
			var dataStore = DataStore;
			var searchText = searchBoxViewModel?.Text?.Trim();
			var searchableColumns = gridConfig.Columns.Where(column => column is TextBoxEtoGridColumn<TObj> textBoxColumn && textBoxColumn.IsSearchEnabled).ToList();
			// The filter is removed only when there is neither a caller filter nor a usable
			// search.
			if (filter == null && (string.IsNullOrEmpty(searchText) || !searchableColumns.Any()))
			{
				dataStore.Filter = null;
			}
			else
			{
				dataStore.Filter = obj =>
				{
					if (filter != null && !filter(obj))
					{
						return false;
					}

					if (string.IsNullOrEmpty(searchText) || !searchableColumns.Any())
					{
						return true;
					}

					// A row passes the search only if a single searchable column contains every
					// term, ignoring case. For example, "red car" matches a column holding "Car,
					// red", but not when the two words are in different columns.
					var searchTerms = searchText.Split(" ".ToArray(), StringSplitOptions.RemoveEmptyEntries);
			
					return searchableColumns.Any(column =>
					{
						var value = column.GetValue(obj);
						return value is string stringValue && searchTerms.All(searchTerm => stringValue.Contains(searchTerm, StringComparison.InvariantCultureIgnoreCase));
					});
				};
			}

			// Raised on every call, even when the filter is simply removed.
			FilterChanged?.Invoke(this, EventArgs.Empty);
		}

		internal int IndexOfObject(object obj)
		{
			// Index within the filtered, sorted rows, not the underlying collection.
			return DataStore.IndexOf(obj);
		}

		internal void SelectIndex(int index)
		{
			if (!gridControl.FullRowSelect)
			{
				return;
			}

			// Clears first; an index outside 0..RowCount-1 leaves nothing selected.
			gridControl.UnselectAll();
			if (index > -1 && index < RowCount)
			{
				gridControl.SelectRow(index);
			}
		}

		[PublicAPI]
		public void ScrollToItem(object item)
		{
			// Items hidden by the filter or absent from the store are ignored.
			if (DataStore.Contains(item))
			{
				gridControl.ScrollToItem(item);
			}
		}

		[PublicAPI]
		public void ScrollToRow(int row)
		{
			// While the grid is hidden, or a scroll is already pending, only the latest requested
			// row is stored; OnShown replays it.
			if (!gridControl.Visible || pendingScrollRowIndex.HasValue)
			{
				pendingScrollRowIndex = row;
				return;
			}

			if (row >= RowCount)
			{
				return;
			}			
			gridControl.ScrollToRow(row);
		}
		
		public void ScrollToLastSelectedRow()
		{
			if (!gridControl.SelectedItems.Any())
			{
				return;
			}
			// Scrolls to the highest selected row index.
			var selectedRow = gridControl.SelectedRows.Max();
			gridControl.ScrollToRow(selectedRow);
		}

		internal void RaiseActivateRow()
		{
			// The item passed is null when nothing is selected.
			ActivateRow?.Invoke(this, GetSelectedItem());
		}

		internal void WithinBatchOperation(Action action)
		{
			// Finished is raised even if the action throws, so listeners always see a matching
			// pair.
			try
			{
				BatchOperationStarted?.Invoke(this, EventArgs.Empty);
				action();
			}
			finally
			{
				BatchOperationFinished?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool FocusElement(object obj)
		{
			if (!gridControl.FullRowSelect)
			{
				return false;
			}
			
			// Returns true only after the object was found among the visible rows, made the sole
			// selection and scrolled into view.
			if (!(obj is TObj tObj))
			{
				return false;
			}

			var itemIndex = DataStore.IndexOf(tObj);

			if (itemIndex == -1)
			{
				return false;
			}

			gridControl.UnselectAll();
			gridControl.SelectRow(itemIndex);
			gridControl.ScrollToRow(itemIndex);
		 	return true;
		}

		private void FocusGrid()
		{
			gridControl.Focus();
		}

		/// <summary>
		/// Cell-selection grids use the control's own save and restore; row-selection grids
		/// reselect the saved items by equality, and only if the selection actually changed.
		/// </summary>
		private void PerformActionAndKeepSelection(Action action)
		{
			IList<TObj> selectedItems = null;

			void SaveRowSelection()
			{
				selectedItems = GetSelectedItems();
			}

			void RestoreRowSelection()
			{
				if (selectedItems != null && !selectedItems.SequenceEqual(GetSelectedItems()))
				{
					SelectItems(selectedItems);
				}
			}

			if (!gridControl.FullRowSelect)
			{
				gridControl.SaveCellSelection();
			}
			else
			{
				SaveRowSelection();
			}

			action();

			if (!gridControl.FullRowSelect)
			{
				gridControl.RestoreCellSelection();
			}
			else
			{
				RestoreRowSelection();
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Handlers are detached before the columns, their cells and the control are disposed,
			// and the layout items are cleared before the control and toolbar go.
			if (disposing)
			{
				gridConfig.ToolBarButtonClicked -= RaiseToolBarButtonClicked;
				gridConfig.Columns.ForEach(column => { column.CellValueChanged -= OnCellValueChanged; });
				gridConfig.Dispose();

				gridControl.Shown -= OnShown;
				gridControl.LoadComplete -= OnLoadComplete;
				gridControl.CellFormatting -= OnCellFormatting;
				gridControl.ColumnHeaderClick -= OnColumnHeaderClicked;
				gridControl.CellDoubleClick -= OnCellDoubleClick;
				gridControl.CellClick -= OnCellClick;
				gridControl.SelectedItemsChanged -= OnSelectedItemsChanged;
				gridControl.KeyDown -= OnKeyDown;
				gridControl.DragOver -= OnDragOver;
				gridControl.DragDrop -= OnDragDrop;
				gridControl.MouseDown -= OnMouseDown;

				gridControl.BatchOperationStarted -= OnBatchOperationStarted;
				gridControl.BatchOperationFinished -= OnBatchOperationFinished;

				gridControl.Columns.ForEach(column =>
				{
					if (column.DataCell.Handler is IEditableColumnHandler handler)
					{
						handler.CommitEditRequested -= OnCellCommitEditRequested;
					}
					column.DataCell.Dispose();
					column.Dispose();
				});
				gridControl.Columns.Clear();

				Items.Clear();

				gridControl.Dispose();

				ToolBar?.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
