/*
 * Shows a list of objects from a configuration in a DataGridView. Each row's Tag holds its object,
 * and each column reads and writes values through the config's column objects. Init fills in the
 * config, builds the columns and toolbar, and applies the first sort. Rebuild then re-reads the
 * objects, refreshes values and read-only state, sorts again, and restores the selection by object
 * instead of by row index. Cell edits go back through the column setters and raise
 * SomethingChanged. Selection changes refresh the toolbar. Enter, double-click and shortcut keys
 * go to toolbar items or RowsActivated.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Properties;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Texts;
using Zenranix.Common;
using System.Collections.Generic;
using TextBox = System.Windows.Forms.TextBox;

namespace Zenranix.Modeler.Utility.Grids
{
	/// <summary>
	/// Grid native control.
	/// </summary>
	public partial class Grid : UserControl
	{
		/// <summary>
		/// Unscaled minimum row height; the constructor scales it with DpiUtil.DpiAware before
		/// giving it to the row template.
		/// </summary>
		private const int MINIMUM_ROW_HEIGHT = 20;
		/// <summary>
		/// Set by Init. The constructor calls Init with an empty list, so the event handlers that
		/// read config always find one.
		/// </summary>
		private IGridConfig config;
		/// <summary>
		/// Sort column and direction kept across rebuilds. DoRebuild copies the grid's current sort
		/// into them first, so a sort the user picked by clicking a header survives a refresh.
		/// </summary>
		private DataGridViewColumn sortColumn;
		private ListSortDirection sortDirection;
		/// <summary>
		/// Raised after the toolbar buttons are refreshed for the new selection, and once at the
		/// end of every Rebuild, since the grid's own selection events are detached during it.
		/// </summary>
		public event Action SelectionChanged;
		public event Action RowsActivated;
		/// <summary>
		/// Raised after an edited cell value has been written to the objects, and by
		/// RebuildWithEvents.
		/// </summary>
		public event Action SomethingChanged;
		/// <summary>
		/// Both drag events get the object of the row under the pointer, or null when the pointer
		/// is not over a data cell.
		/// </summary>
		public event Action<object, DragEventArgs> DragOverItem;
		public event Action<object, DragEventArgs> DragDropOnItem;

		[PublicAPI]
		public Grid()
		{
			InitializeComponent();

			dataGridView.RowTemplate.MinimumHeight = DpiUtil.DpiAware(MINIMUM_ROW_HEIGHT);
			// The default configuration shows no rows and no columns.
			this.Init<object>(() => new List<object>(), _ => { });
		}

		[PublicAPI]
		public int RowCount
		{
			get { return dataGridView.RowCount; }
		}

		/// <summary>
		/// The config object is filled in by initAction before it is stored. Its settings are then
		/// copied to the grid, the columns and toolbar are recreated, the initial sort is chosen,
		/// and the rows are built. Handlers attached here stay attached; WithoutRaisingEventsDo
		/// does not detach them.
		/// </summary>
		[PublicAPI]
		public void Init<TObj>(Func<IEnumerable<TObj>> getObjects, Action<IGridConfig<TObj>> initAction)
		{
			Utility.Validate.ArgumentNotNull(getObjects, "getObjects");
			Utility.Validate.ArgumentNotNull(initAction, "initAction");
			var configImpl = new GridConfig<TObj>(this, getObjects);
			initAction(configImpl);
			config = configImpl;

			if (!configImpl.AllowSelection)
			{
				// When selection is not allowed, every selection change is undone at once by
				// clearing it.
				dataGridView.SelectionChanged += (sender, args) =>
				                                 {
					                                 (sender as DataGridView)?.ClearSelection();
				                                 };
			}
			dataGridView.MultiSelect = configImpl.MultiSelect;
			// This setting also decides whether GetSelectedCells reads SelectedRows or
			// SelectedCells.
			dataGridView.SelectionMode = configImpl.FullRowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
			dataGridView.RowHeadersVisible = configImpl.RowHeadersVisible;
			dataGridView.ColumnHeadersVisible = configImpl.ColumnHeadersVisible;
			dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			dataGridView.EditMode = configImpl.EditOnEnter ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditOnF2;
			dataGridView.BackgroundImage = configImpl.BackgroundImage;

			CreateColumns();
			CreateToolbar();
			sortColumn = null;
			sortDirection = ListSortDirection.Ascending;
			if (configImpl.SortColumn != null)
			{
				// The config column's position in config.Columns is used as the grid column index.
				// This works because CreateColumns adds one grid column per config column, in the
				// same order.
				sortColumn = dataGridView.Columns[config.Columns.IndexOf(configImpl.SortColumn)];
				sortDirection = configImpl.SortAscending ? ListSortDirection.Ascending : ListSortDirection.Descending;
			}
			dataGridView.SortCompare += DataGridView_SortCompare;
			Rebuild();
		}

		/// <summary>
		/// Columns with custom sorting compare the row objects stored in Tag, not the displayed
		/// values. For other columns Handled stays false, so the grid's default value comparison
		/// applies.
		/// </summary>
		private void DataGridView_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
		{
			var column = config.Columns[e.Column.Index];
			if (column.HasCustomSorting())
			{
				e.SortResult = column.CompareObjects(dataGridView.Rows[e.RowIndex1].Tag, dataGridView.Rows[e.RowIndex2].Tag);
				e.Handled = true;
			}
		}

		[PublicAPI]
		public void Rebuild()
		{
			// Runs with the grid's selection and value handlers detached, so the many in-between
			// selection changes don't each refresh the toolbar. The single HandleSelectionChanged
			// afterwards reports the final state.
			WithoutRaisingEventsDo(DoRebuild);
			HandleSelectionChanged();
		}

		/// <summary>
		/// The selection is saved as (object, column) pairs before rows are reassigned, because row
		/// indexes shift when objects are added, removed or re-sorted. Example: rows A, B, C with B
		/// selected, and a new list A, C, B. The rows are tagged A, C, B, and B is selected again
		/// in row 2.
		/// </summary>
		private void DoRebuild()
		{
			if (dataGridView.SortedColumn != null)
			{
				sortColumn = dataGridView.SortedColumn;
				sortDirection = dataGridView.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
			}
			var selectedCells = GetSelectedCells();
			var currentCell = CreateCellInfo(dataGridView.CurrentCell);
			var newObjects = config.GetObjects();
			// Setting RowCount adds or removes rows at the end. The remaining rows keep their old
			// Tags until they are replaced below.
			if (dataGridView.RowCount != newObjects.Count)
			{
				dataGridView.RowCount = newObjects.Count;
			}
			for (int i = 0; i < newObjects.Count; i++)
			{
				// This is a reference comparison, so an equal but distinct object still replaces
				// the Tag.
				if (dataGridView.Rows[i].Tag != newObjects[i])
				{
					dataGridView.Rows[i].Tag = newObjects[i];
				}
			}
			RefreshContents();
			if (sortColumn != null)
			{
				// Sorting comes after RefreshContents because the default comparison uses cell
				// values, and those must be current.
				dataGridView.Sort(sortColumn, sortDirection);
			}
			RestoreSelectionAndCurrentCell(selectedCells, currentCell);
		}

		private void HandleSelectionChanged()
		{
			RefreshToolButtons();
			SelectionChanged?.Invoke();
		}

		private IEnumerable<CellInfo> GetSelectedCells()
		{
			if (dataGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
			{
				// In full row selection mode, SelectedRows contains valid information; SelectedCells don't
				// That means we can't use GetSelectedCells here, but have to create this faked out value
				int selectionColumnIndex = dataGridView.CurrentCell?.ColumnIndex ?? 0;
				// Each selected row becomes one CellInfo at the current cell's column, or at
				// column 0 when there is no current cell.
				return dataGridView.SelectedRows.Cast<DataGridViewRow>().Select(r => new CellInfo(r.Tag, selectionColumnIndex)).ToList();
			}
			return dataGridView.SelectedCells.Cast<DataGridViewCell>().Select(CreateCellInfo).ToList();
		}

		/// <summary>
		/// Returns null for a null cell. RestoreSelectionAndCurrentCell reads that as "no current
		/// cell".
		/// </summary>
		private CellInfo CreateCellInfo(DataGridViewCell cell)
		{
			if (cell != null)
			{
				return new CellInfo(dataGridView.Rows[cell.RowIndex].Tag, cell.ColumnIndex);
			}
			return null;
		}

		/// <summary>
		/// A dictionary maps each previously selected object to the column indexes that were
		/// selected for it. Every row whose Tag is a key then gets those cells selected. Objects
		/// that are no longer in the list are simply not selected again. The current cell is set
		/// before the explicit selection, so the selection made last is the one that remains.
		/// </summary>
		private void RestoreSelectionAndCurrentCell(IEnumerable<CellInfo> selectedCells, CellInfo currentCell)
		{
			dataGridView.ClearSelection();
			// A disabled grid therefore ends every rebuild with nothing selected.
			if (!this.Enabled)
			{
				// Nothing to restore, don't trigger any selection-changed events
				return;
			}
			var selectedCellHash = new Dictionary<object, List<int>>();
			foreach (var cell in selectedCells)
			{
				if (!selectedCellHash.ContainsKey(cell.Object))
				{
					selectedCellHash.Add(cell.Object, new List<int>() { cell.ColumnIndex });
				}
				else
				{
					selectedCellHash[cell.Object].Add(cell.ColumnIndex);
				}
			}
			if (currentCell != null)
			{
				foreach (DataGridViewRow row in dataGridView.Rows)
				{
					// Uses Equals, while DoRebuild compares Tags by reference.
					if (Equals(currentCell.Object, row.Tag))
					{
						// The saved column index is reused as it is. Rebuild does not recreate
						// columns, so the index stays valid.
						dataGridView.CurrentCell = row.Cells[currentCell.ColumnIndex];
						break;
					}
				}
			}
			foreach (DataGridViewRow row in dataGridView.Rows)
			{
				if (selectedCellHash.ContainsKey(row.Tag))
				{
					var tempRow = row;
					selectedCellHash[row.Tag].ForEach(i => tempRow.Cells[i].Selected = true);
				}
			}
		}

		/// <summary>
		/// Rebuild on its own raises only SelectionChanged; this also tells SomethingChanged
		/// listeners.
		/// </summary>
		internal void RebuildWithEvents()
		{
			Rebuild();
			RaiseSomethingChanged();
		}

		[PublicAPI]
		public void ClearSelection()
		{
			dataGridView.ClearSelection();
		}

		[PublicAPI]
		public void SelectObject(object selection)
		{
			SelectObjects(new[] { selection });
		}

		/// <summary>
		/// Each row Tag is cast to TObj, so TObj must fit every object in the grid; SelectObject
		/// uses object. Every matching row is selected. The first match in display order gets the
		/// current cell in column 0.
		/// </summary>
		[PublicAPI]
		public void SelectObjects<TObj>(IEnumerable<TObj> selection)
		{
			HashSet<TObj> selectionSet = EnumerableUtil.ToSet(selection);
			dataGridView.ClearSelection();
			bool first = true;
			foreach (DataGridViewRow row in dataGridView.Rows)
			{
				if (selectionSet.Contains((TObj) row.Tag))
				{
					row.Selected = true;
					if (first)
					{
						dataGridView.CurrentCell = row.Cells[0];
						first = false;
					}
				}
			}
		}
		/// <summary>
		/// Returns early when no row is even partly displayed. Matching is by reference (==),
		/// unlike IndexOfObject, which uses Equals.
		/// </summary>
		public void ScrollToObject(object scrollTo)
		{
			if (dataGridView.DisplayedRowCount(true) == 0)
			{
				return;
			}
			foreach (DataGridViewRow row in dataGridView.Rows)
			{
				if (row.Tag == scrollTo)
				{
					dataGridView.FirstDisplayedScrollingRowIndex = row.Index;
					return;
				}
			}
		}

		/// <summary>
		/// Selects the row specified by the rowIndex parameter if and only if such a row exists.
		/// If rowIndex equals -1 (No current row) this will have no effect.
		/// </summary>
		internal void SelectIndex(int rowIndex)
		{
			// Example with 5 rows: -1 selects row 0, 7 selects row 4, and 2 selects row 2. With no
			// rows nothing happens.
			if (dataGridView.RowCount == 0)
			{
				return;
			}
			if (rowIndex < 0)
			{
				rowIndex = 0; // No current row, select first row instead (if exists)
			}
			else if (rowIndex >= dataGridView.RowCount)
			{
				rowIndex = dataGridView.RowCount - 1; // To high row index, select last row
			}
			dataGridView.ClearSelection();
			dataGridView.Rows[rowIndex].Selected = true;
			dataGridView.CurrentCell = dataGridView.Rows[rowIndex].Cells[0];
		}

		public void FirstDisplayedScrollingRowIndex(int rowIndex)
		{
			dataGridView.FirstDisplayedScrollingRowIndex = rowIndex;
		}

		[PublicAPI]
		public List<object> GetSelectedObjects()
		{
			// Works in both selection modes because it goes through SelectedCells. Each selected
			// cell gives its row index and duplicates are removed, so a row with three selected
			// cells yields its object once.
			return dataGridView.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().Select(i => dataGridView.Rows[i].Tag).ToList();
		}

		[PublicAPI]
		public void SelectNextRow()
		{
			DataGridViewUtil.SelectNextRow(dataGridView);
		}

		[PublicAPI]
		public void SelectPreviousRow()
		{
			DataGridViewUtil.SelectPreviousRow(dataGridView);
		}

		[PublicAPI]
		public void PressDefaultButton()
		{
			// Same path as pressing Enter or double-clicking a row.
			ActivateRows();
		}

		/// <summary>
		/// Uses the first entry of SelectedRows. The current cell becomes the first cell whose
		/// column has a setter, or column 0 if no column has one. Each grid column's Tag is cast to
		/// IGridColumn, as in CellValueChanged.
		/// </summary>
		internal void SetFocusOnFirstEditableCell()
		{
			if (dataGridView.SelectedRows.Count == 0)
			{
				return;
			}
			var row = dataGridView.SelectedRows[0];
			var firstCell = row.Cells[0];
			foreach (DataGridViewCell cell in row.Cells)
			{
				if (((IGridColumn) dataGridView.Columns[cell.ColumnIndex].Tag).HasSetter)
				{
					firstCell = cell;
					break;
				}
			}
			dataGridView.CurrentCell = firstCell;
			dataGridView.Focus();
		}

		/// <summary>
		/// Returns false both for the first row and for an object that is not in the grid. Indexes
		/// follow the displayed, sorted order.
		/// </summary>
		internal bool CanMoveUp(object obj)
		{
			foreach (DataGridViewRow row in dataGridView.Rows)
			{
				if (Equals(obj, row.Tag))
				{
					return row.Index > 0;
				}
			}
			return false;
		}

		internal bool CanMoveDown(object obj)
		{
			foreach (DataGridViewRow row in dataGridView.Rows)
			{
				if (Equals(obj, row.Tag))
				{
					return row.Index < dataGridView.RowCount - 1;
				}
			}
			return false;
		}
				
		internal int IndexOfObject(object obj)
		{
			foreach (DataGridViewRow row in dataGridView.Rows)
			{
				if (Equals(obj, row.Tag))
				{
					return row.Index;
				}
			}
			return -1;
		}

		[PublicAPI]
		public void CommitEdit()
		{
			// Commits the value of a cell that is being edited.
			dataGridView.EndEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>
		/// Builds one grid column per config column, in the same order. Other code indexes
		/// config.Columns with grid column indexes and relies on this match.
		/// </summary>
		private void CreateColumns()
		{
			dataGridView.Columns.Clear();
			foreach (var column in config.Columns)
			{
				dataGridView.Columns.Add(column.CreateDataGridViewColumn());
			}
		}

		private void CreateToolbar()
		{
			toolStrip.Items.Clear();
			// The strip is hidden when disabled or empty, but its items are still created.
			// ProcessCmdKey and ActivateRows click them by index, and strip item i matches
			// config.ToolbarItems[i].
			toolStrip.Visible = config.ShowToolbar && config.ToolbarItems.Count > 0;
			foreach (var item in config.ToolbarItems)
			{
				toolStrip.Items.Add(item.CreateToolStripItem(this));
			}
		}

		/// <summary>
		/// For every cell, the value comes from the column getter, and the read-only state comes
		/// from Enabled together with the column's IsEditable. With the gray option on, editable
		/// cells get the Window color and read-only cells get the Control color. Each property is
		/// assigned only when it differs.
		/// </summary>
		private void RefreshContents()
		{
			for (int row = 0; row < dataGridView.RowCount; row++)
			{
				DataGridViewRow gridRow = dataGridView.Rows[row];
				object obj = gridRow.Tag;
				for (int column = 0; column < gridRow.Cells.Count; column++)
				{
					DataGridViewCell gridCell = gridRow.Cells[column];
					object value = config.Columns[column].GetValue(obj);
					// This is a reference comparison. Two boxed ints are always different objects,
					// so cells holding value types are reassigned on every refresh.
					if (gridCell.Value != value)
					{
						gridCell.Value = value;
					}

					if ((Enabled && config.Columns[column].IsEditable(obj)))
					{
						if (gridCell.ReadOnly)
						{
							gridCell.ReadOnly = false;
						}
						if (config.UseGrayBackColorForReadOnlyCells && gridCell.Style.BackColor != SystemColors.Window)
						{
							gridCell.Style.BackColor = SystemColors.Window;
						}
					}
					else
					{
						if (!gridCell.ReadOnly)
						{
							gridCell.ReadOnly = true;
						}
						if (config.UseGrayBackColorForReadOnlyCells && gridCell.Style.BackColor != SystemColors.Control)
						{
							gridCell.Style.BackColor = SystemColors.Control;
						}
					}
					// Runs after the read-only state and color are set, so changes the column
					// makes here win.
					config.Columns[column].ProcessCell(obj, gridCell);
				}
			}
		}

		private void RaiseSomethingChanged()
		{
			SomethingChanged?.Invoke();
		}

		/// <summary>
		/// Commits as soon as a check box or combo box cell becomes dirty, so CellValueChanged
		/// fires right away instead of when the user leaves the cell.
		/// </summary>
		private void dataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (dataGridView.CurrentCell is DataGridViewCheckBoxCell ||
			    dataGridView.CurrentCell is DataGridViewComboBoxCell)
			{
				if (dataGridView.IsCurrentCellDirty)
				{
					dataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
				}
			}
		}

		/// <summary>
		/// Ignores header rows and columns outside the config. For a check box, the new value goes
		/// to every selected, editable check box cell, so ticking one of three selected boxes sets
		/// all three. Other cell types update only themselves. The handlers are detached while the
		/// objects are written, and SomethingChanged is raised once afterwards.
		/// </summary>
		private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex >= config.Columns.Count)
			{
				return;
			}
			var changedCell = dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
			object newValue = changedCell.Value;
			List<DataGridViewCell> cellsToSet = changedCell is DataGridViewCheckBoxCell ? GetSelectedCheckBoxCells() : ListUtil.New(changedCell);

			WithoutRaisingEventsDo(() =>
			                       {
				                       var selectedCells = GetSelectedCells();
				                       var currentCell = CreateCellInfo(dataGridView.CurrentCell);
				                       // Clearing the current cell ends any edit in progress
				                       // before the values below are rewritten.
				                       dataGridView.CurrentCell = null;
				                       var rowsToUpdate = new HashSet<DataGridViewRow>();
				                       foreach (var cell in cellsToSet)
				                       {
					                       var row = dataGridView.Rows[cell.RowIndex];
					                       rowsToUpdate.Add(row);
					                       // Each cell uses its own column's setter, so selected
					                       // check boxes in two columns each write newValue
					                       // through their own column.
					                       IGridColumn column = (IGridColumn) dataGridView.Columns[cell.ColumnIndex].Tag;
					                       column.SetValue(row.Tag, newValue);
				                       }
				                       // Every cell of each changed row is read again, not only
				                       // the edited one, so values that a setter changed in other
				                       // columns show up.
				                       foreach (var row in rowsToUpdate)
				                       {
					                       foreach (DataGridViewCell cell in row.Cells)
					                       {
						                       IGridColumn column = (IGridColumn) dataGridView.Columns[cell.ColumnIndex].Tag;
						                       cell.Value = column.GetValue(row.Tag);
					                       }
				                       }
				                       RestoreSelectionAndCurrentCell(selectedCells, currentCell);
				                       RefreshToolButtons();
			                       });
			RaiseSomethingChanged();
		}

		private List<DataGridViewCell> GetSelectedCheckBoxCells()
		{
			return dataGridView.SelectedCells.OfType<DataGridViewCheckBoxCell>().Where(c => !c.ReadOnly).Cast<DataGridViewCell>().ToList();
		}

		/// <summary>
		/// Grid toolbar items and config items are paired by index, up to the smaller of the two
		/// counts. Visibility and enabled state are recomputed from the current selected objects.
		/// </summary>
		private void RefreshToolButtons()
		{
			List<object> selectedObjects = GetSelectedObjects();
			ReadOnlyList<IGridToolbarItem> toolBarItems = config.ToolbarItems;
			for (int i = 0; i < Math.Min(toolBarItems.Count, toolStrip.Items.Count); i++)
			{
				toolStrip.Items[i].Visible = toolBarItems[i].IsVisible(selectedObjects);
				Result enabledResult = toolBarItems[i].IsEnabled(selectedObjects);
				if (enabledResult.Successful)
				{
					// Example: caption "Remove" with shortcut text "Del" gives the tooltip "Remove
					// (Del)". An empty shortcut text gives just "Remove". A disabled item shows
					// its error message in the parentheses instead.
					string shortcutKeyString = toolBarItems[i].ShortcutKeyText == "" ? "" : " (" + toolBarItems[i].ShortcutKeyText + ")";
					toolStrip.Items[i].Enabled = true;
					toolStrip.Items[i].ToolTipText = toolBarItems[i].Caption + shortcutKeyString;
				}
				else
				{
					toolStrip.Items[i].Enabled = false;
					toolStrip.Items[i].ToolTipText = toolBarItems[i].Caption + $" ({enabledResult.ErrorMessage})";
				}
			}
		}

		private void dataGridView_SelectionChanged(object sender, EventArgs e)
		{
			HandleSelectionChanged();
		}

		private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0 && e.RowIndex < dataGridView.Rows.Count)
			{
				// The clicked row's object is passed to the column's click action.
				config.Columns[e.ColumnIndex].ExecuteClickAction(dataGridView.Rows[e.RowIndex].Tag);
			}
		}

		/// <summary>
		/// Double-clicks on headers (row -1) are ignored. Double-clicks on button columns are left
		/// to the button's own click, so they don't also activate rows.
		/// </summary>
		private void dataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= dataGridView.Rows.Count)
			{
				return;
			}
			if (e.ColumnIndex >= 0 && dataGridView.Columns[e.ColumnIndex] is DataGridViewButtonColumn)
			{
				// activate button click
				return;
			}
			ActivateRows();
		}

		/// <summary>
		/// Toolbar shortcut keys are handled before the grid sees them, but not while a cell is in
		/// edit mode. A matching key is used up even when its button is disabled. Only the first
		/// item with that key counts.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (!dataGridView.IsCurrentCellInEditMode)
			{
				int index = config.ToolbarItems.IndexOf(i => i.ShortcutKey == keyData);
				if (index >= 0)
				{
					ToolStripItem item = toolStrip.Items[index];
					if (item.Enabled)
					{
						item.PerformClick();
					}
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// If a toolbar item is marked as the default, activation clicks it when it is enabled and
		/// does not raise RowsActivated. Otherwise RowsActivated is raised.
		/// </summary>
		private void ActivateRows()
		{
			int index = config.ToolbarItems.IndexOf(i => i.IsDefaultButton);
			if (index >= 0)
			{
				if (toolStrip.Items[index].Enabled)
				{
					toolStrip.Items[index].PerformClick();
				}
			}
			else
			{
				RowsActivated?.Invoke();
			}
		}

		/// <summary>
		/// True while WithoutRaisingEventsDo is running code. A nested call then just runs its
		/// code, so the inner call's finally block can't reattach the handlers while the outer
		/// block still needs them detached.
		/// </summary>
		private bool alreadyWithoutEvents;

		private void WithoutRaisingEventsDo(Action code)
		{
			if (alreadyWithoutEvents)
			{
				code();
				return;
			}
			// Detaches the three handlers that react to grid state changes. The finally block
			// reattaches them even if the code throws, leaving one subscription each.
			dataGridView.SelectionChanged -= dataGridView_SelectionChanged;
			dataGridView.CellValueChanged -= dataGridView_CellValueChanged;
			dataGridView.CurrentCellDirtyStateChanged -= dataGridView_CurrentCellDirtyStateChanged;
			try
			{
				alreadyWithoutEvents = true;
				code();
			}
			finally
			{
				dataGridView.SelectionChanged += dataGridView_SelectionChanged;
				dataGridView.CellValueChanged += dataGridView_CellValueChanged;
				dataGridView.CurrentCellDirtyStateChanged += dataGridView_CurrentCellDirtyStateChanged;
				alreadyWithoutEvents = false;
			}
		}

		private void dataGridView_KeyDown(object sender, KeyEventArgs e)
		{
			// On a read-only current cell, Space toggles the row's check box only when the row has
			// exactly one and it is editable. The key is used up even when nothing toggles. The
			// toggle goes through CellValueChanged like a click.
			if (e.KeyData == Keys.Space && dataGridView.CurrentRow != null && dataGridView.CurrentCell != null && dataGridView.CurrentCell.ReadOnly)
			{
				// Cannot edit using Enter, thus use spacebar
				var cellsToEdit = dataGridView.CurrentRow.Cells.OfType<DataGridViewCheckBoxCell>().ToList();
				if (cellsToEdit.Count == 1 && !cellsToEdit[0].ReadOnly)
				{
					cellsToEdit[0].Value = !(bool) cellsToEdit[0].Value;
				}
				e.Handled = true;
			}
			// Enter activates the rows the same way a double-click does.
			if (e.KeyData == Keys.Return)
			{
				ActivateRows();
				e.Handled = true;
			}
		}

		private void dataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				LeftMouseDown(e);				
				return;
			}
			if (e.Button == MouseButtons.Right)
			{
				RightMouseDown(e);
			}
		}

		private void LeftMouseDown(MouseEventArgs e)
		{
			// A click on empty grid area commits any pending edit and leaves no selection and no
			// current cell.
			if (dataGridView.HitTest(e.X, e.Y).Equals(DataGridView.HitTestInfo.Nowhere))
			{
				CommitEdit();
				dataGridView.ClearSelection();
				dataGridView.CurrentCell = null;
			}
		}

		/// <summary>
		/// Selects the cell under the pointer. An existing multi-selection is kept when that cell
		/// is already part of it. Config listeners then fill a menu for the row's object, and the
		/// menu is shown only if at least one item was added.
		/// </summary>
		private void RightMouseDown(MouseEventArgs e)
		{
			var cell = FindCellAt(e.X, e.Y);
			if (cell == null)
			{
				return;
			}
			dataGridView.SuspendLayout();
			if (!dataGridView.MultiSelect || !cell.Selected)
			{
				dataGridView.ClearSelection();
			}
			cell.Selected = true;
			dataGridView.ResumeLayout();

			var menuItems = new List<ToolStripItem>();
			config.RaiseContextMenuShowing(cell.OwningRow.Tag, menuItems);
			if (menuItems.Count > 0)
			{
				var menu = new SingleUseContextMenuStrip();
				menu.Items.AddRange(menuItems.ToArray());
				menu.Show(dataGridView, e.X, e.Y);
			}
		}

		/// <summary>
		/// Takes grid client coordinates. Hits on headers or empty area give out-of-range indexes,
		/// and null is returned.
		/// </summary>
		private DataGridViewCell FindCellAt(int x, int y)
		{
			var hitTestInfo = dataGridView.HitTest(x, y);
			if (hitTestInfo.RowIndex >= 0 && hitTestInfo.RowIndex < dataGridView.RowCount &&
			    hitTestInfo.ColumnIndex >= 0 && hitTestInfo.ColumnIndex < dataGridView.ColumnCount)
			{
				return dataGridView.Rows[hitTestInfo.RowIndex].Cells[hitTestInfo.ColumnIndex];
			}
			return null;
		}

		/// <summary>
		/// Identifies a cell by its row object and column index, so it can be found again after
		/// rows are reordered or re-tagged.
		/// </summary>
		[DebuggerDisplay("CellInfo (Object={Object}, ColumnIndex={ColumnIndex})")]
		private class CellInfo
		{
			public CellInfo(object obj, int columnIndex)
			{
				Object = obj;
				ColumnIndex = columnIndex;
			}

			public object Object { get; }
			public int ColumnIndex { get; }
		}

		private void dataGridView_DragOver(object sender, DragEventArgs e)
		{
			// The effect starts as None, so dropping is refused unless a DragOverItem handler sets
			// another effect. The event's screen coordinates are converted to grid client
			// coordinates first.
			e.Effect = DragDropEffects.None;
			if (DragOverItem == null)
			{
				return;
			}
			var clientPoint = dataGridView.PointToClient(new Point(e.X, e.Y));
			var cell = FindCellAt(clientPoint.X, clientPoint.Y);
			DragOverItem(cell?.OwningRow.Tag, e);
		}

		private void dataGridView_DragDrop(object sender, DragEventArgs e)
		{
			if (DragDropOnItem == null)
			{
				return;
			}
			var clientPoint = dataGridView.PointToClient(new Point(e.X, e.Y));
			var cell = FindCellAt(clientPoint.X, clientPoint.Y);
			// Also handles drops outside any row; the handler then receives null.
			DragDropOnItem(cell?.OwningRow.Tag, e);
		}

		private void dataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			try
			{
				// The column checks the edited text. The Result of ShowErrorDialog decides whether
				// the edit is cancelled, which keeps the user in the cell.
				Result result = config.Columns[e.ColumnIndex].ValidateValue(e.FormattedValue.ToString());
				e.Cancel = result.ShowErrorDialog();
			}
			catch (ArgumentOutOfRangeException)
			{
				// probably datetimepicker clear action. just ignore those
			}
		}

		private void dataGridView_GotFocus(object sender, EventArgs e)
		{
			// Focusing a grid that has rows but no selected rows selects the first row.
			if (dataGridView.SelectedRows.Count == 0 && dataGridView.Rows.Count > 0)
			{
				dataGridView.Rows[0].Selected = true;
			}
		}
	}
}
