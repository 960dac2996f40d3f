/*
 * Shows a list of objects in a DataGridView with one column per public instance property carrying
 * GridEditorColumnAttribute, and writes user edits back to those properties through reflection.
 * Init must run first: it resets all state, builds columns from the type with base-class
 * properties first, fills the tool strip from the button list, then stores the list and calls
 * Rebuild. Rebuild sizes the grid to the list, tags each row with its object and copies property
 * values into cells, keeping the current sort and selection. Toolbar actions run caller code with
 * updates ignored, so any Rebuild triggered during it returns early, then rebuild once and restore
 * a selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.OldGrid
{
	public partial class OldGrid : UserControl
	{
		/// <summary>
		/// The bound list; after Rebuild, row i's Tag is list[i]. It is null until Init completes.
		/// </summary>
		private IList list;
		/// <summary>
		/// Parallel to grid.Columns: columns[i] is the property shown in grid column i, which
		/// GetCell and SetCell read and write.
		/// </summary>
		private readonly List<PropertyInfo> columns;
		/// <summary>
		/// Non-add toolbar buttons in order; a null entry stands for a separator.
		/// </summary>
		private readonly List<GridButton> buttons;
		/// <summary>
		/// Add buttons are kept apart so they render first, as one button or, when there are
		/// several, as one drop-down.
		/// </summary>
		private readonly List<AddButton> addButtons;
		private bool sortEnabled;
		/// <summary>
		/// Set only at the end of Init, after the list is attached; public operations check it
		/// through EnsureGridIsInitialised.
		/// </summary>
		private bool initialised;

		/// <summary>
		/// Static and shared by every instance; the constructor reads it, so InitColors affects
		/// only grids created after it is called.
		/// </summary>
		private static ProfessionalColorTable customColors = new ProfessionalColorTable();

		[Category("Behavior")]
		[Description("Occurs when a row is added or removed, or when a cell value has changed.")]
		public event Action SomethingChanged;

		public static void InitColors(ProfessionalColorTable colors)
		{
			customColors = colors;
		}

		public OldGrid()
		{
			InitializeComponent();
			toolStrip.Renderer = new ToolStripProfessionalRenderer(customColors);

			buttons = new List<GridButton>();
			addButtons = new List<AddButton>();
			columns = new List<PropertyInfo>();

			sortEnabled = false;
			initialised = false;
		}

		public void Init(Type type, IList list, List<GridButton> buttons)
		{
			Init(type, list, buttons, false, false);
		}

		/// <summary>
		/// Resets everything first, so Init can be called again with another type and list. Throws
		/// when no property carries the attribute. With enableSort, move buttons are rejected
		/// because sorting changes row order independently of list order; every column then becomes
		/// sortable and the grid is sorted by its first column ascending.
		/// </summary>
		public void Init(Type type, IList list, List<GridButton> buttons, bool forceReadOnly, bool enableSort)
		{
			if (type == null) throw new ArgumentNullException("type");
			if (list == null) throw new ArgumentNullException("list");
			if (buttons == null) throw new ArgumentNullException("buttons");

			// If column creation or the sort check throws below, the control stays uninitialised
			// instead of remaining bound to the previous list.
			this.list = null;
			this.buttons.Clear();
			addButtons.Clear();
			columns.Clear();
			sortEnabled = false;
			initialised = false;
			grid.Columns.Clear();
			grid.Rows.Clear();
			toolStrip.Items.Clear();

			CreateColumns(type, forceReadOnly);
			if (grid.Columns.Count == 0)
				throw new ArgumentException("Type has no properties with GridEditorColumn attribute.");

			foreach (GridButton button in buttons)
			{
				if (button == null)
					AddSeparator();
				else
					AddButton(button);
			}

			if (enableSort)
			{
				foreach (GridButton button in buttons)
					if (button is MoveUpButton || button is MoveDownButton)
						throw new InvalidOperationException("A grid with move up and/or down buttons cannot be sorted.");

				foreach (DataGridViewColumn column in grid.Columns)
					column.SortMode = DataGridViewColumnSortMode.Automatic;
				sortEnabled = true;
			}

			this.list = list;
			initialised = true;
			Rebuild();

			if (sortEnabled)
				grid.Sort(grid.Columns[0], ListSortDirection.Ascending); // note: updated by Rebuild, must be done after
		}

		public void Sort(int columnNumber, ListSortDirection direction)
		{
			if (columnNumber < 0 || columnNumber >= grid.ColumnCount)
				throw new ArgumentOutOfRangeException("column number must be a number from 0 to " + (grid.ColumnCount - 1));
			grid.Sort(grid.Columns[columnNumber], direction);
		}

		public void EndEdit()
		{
			EnsureGridIsInitialised();

			grid.EndEdit();
		}

		public void ClearRows()
		{
			grid.Rows.Clear();
		}

		/// <summary>
		/// Commits a pending edit first so a typed value reaches its object before cells are
		/// overwritten. Sort and selection are captured beforehand because changing rows and values
		/// can lose them. Returns early while caller code runs inside IgnoreIncomingUpdates.
		/// </summary>
		public void Rebuild()
		{
			EnsureGridIsInitialised();

			if (ignoreUpdates)
				return;

			grid.EndEdit();

			DataGridViewColumn sortedColumn = grid.SortedColumn;
			SortOrder sortOrder = grid.SortOrder;

			int columnIndex;
			object selectedObject = GetSelectedObject(out columnIndex);

			// Setting RowCount adds or removes rows at the end, raising RowsAdded or RowsRemoved
			// and thus SomethingChanged; with 5 rows and a 3-item list, rows 3 and 4 go. Every Tag
			// is then reassigned by index, so rows follow list order until the resort below.
			grid.RowCount = list.Count;
			for (int rowNumber = 0; rowNumber < grid.RowCount; rowNumber++)
				grid.Rows[rowNumber].Tag = list[rowNumber];

			UpdateButtons();
			RefreshContents();

			// if grid changes column widths and still has a sort column, resorting is necessary
			if (sortEnabled && sortedColumn != null && sortOrder != SortOrder.None)
				grid.Sort(sortedColumn, sortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

			// The selection is found again by object reference, so a selected object that moved to
			// another row stays selected; if it was removed, nothing is selected.
			SetSelectedObject(selectedObject, columnIndex);
		}

		/// <summary>
		/// Copies each property value into its cell with the selection and value handlers detached,
		/// so writing cells does not loop back through SetCell. The check is reference inequality
		/// on objects, so boxed value types differ even when equal in value and are rewritten each
		/// time.
		/// </summary>
		private void RefreshContents()
		{
			if (ignoreUpdates)
				return;
			
			WithoutRaisingEventsDo(() =>
			{
				for (int rowNumber = 0; rowNumber < grid.Rows.Count; rowNumber++)
				{
					for (int colNumber = 0; colNumber < grid.ColumnCount; colNumber++)
					{
						object obj = grid.Rows[rowNumber].Tag;
						object cell = GetCell(obj, colNumber);
						DataGridViewCell tableCell = grid.Rows[rowNumber].Cells[colNumber];
						if (tableCell.Value != cell)
						{
							tableCell.Value = cell;
						}
					}
				}
			});
		}

		public void SetSelectedObject(object obj)
		{
			EnsureGridIsInitialised();

			SetSelectedObject(obj, 0);
		}

		/// <summary>
		/// Selects one cell in the first row whose Tag is the same reference as obj; columnIndex
		/// must be a valid column.
		/// </summary>
		private void SetSelectedObject(object obj, int columnIndex)
		{
			grid.ClearSelection();
			if (obj == null)
				return;

			for (int i = 0; i < grid.RowCount; i++)
			{
				if (grid.Rows[i].Tag == obj)
				{
					grid.Rows[i].Cells[columnIndex].Selected = true;
					break;
				}
			}
		}

		/// <summary>
		/// Only a single selected cell counts; none or several give null and column 0.
		/// </summary>
		private object GetSelectedObject(out int columnIndex)
		{
			if (grid.SelectedCells.Count == 1)
			{
				var cell = grid.SelectedCells[0];
				columnIndex = cell.ColumnIndex;
				return grid.Rows[cell.RowIndex].Tag;
			}

			columnIndex = 0;
			return null;
		}

		/// <summary>
		/// Enums are shown as their names, matching the combo items built from Enum.GetNames in
		/// CreateColumns; other types are returned unchanged.
		/// </summary>
		private object GetCell(object obj, int colNr)
		{
			PropertyInfo column = columns[colNr];
			if (column.PropertyType.IsEnum)
				return column.GetValue(obj, null).ToString();
			else
				return column.GetValue(obj, null);
		}

		/// <summary>
		/// Converts a cell value back to the property type. For int, null or unparsable text is
		/// ignored, so typing "12a" over 7 leaves the property at 7 and the cell is reset to 7 by
		/// grid_CellValueChanged. Enums parse from their name, a null string becomes "", and other
		/// types throw; CreateColumns makes such columns read-only, apart from images.
		/// </summary>
		private void SetCell(object obj, int colNr, object value)
		{
			PropertyInfo column = columns[colNr];
			Type t = column.PropertyType;
			if (t.Equals(typeof(bool)))
			{
				column.SetValue(obj, Convert.ToBoolean(value), null);
			}
			else if (t.Equals(typeof(int)))
			{
				int parsedValue;
				if (value != null && Int32.TryParse((string) value, out parsedValue))
					column.SetValue(obj, parsedValue, null);
			}
			else if (t.IsEnum)
			{
				column.SetValue(obj, Enum.Parse(column.PropertyType, (string)value), null);
			}
			else if (t.Equals(typeof(string)))
			{
				column.SetValue(obj, value == null ? "" : value, null);
			}
			else
			{
				throw (new Exception("GridEditor.SetCell: unsupported type '" + t + "'"));
			}
		}

		private void RaiseSomethingChanged()
		{
			if (SomethingChanged != null)
				SomethingChanged();
		}

		/// <summary>
		/// Ctrl+N acts as a click on the first add button, but only when an add button exists;
		/// otherwise the key is processed normally.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.N | Keys.Control) && addButtons.Count > 0)
			{
				addButtons[0].OnClick();
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Every added button or separator rebuilds the whole tool strip from the two lists.
		/// </summary>
		private void AddButton(GridButton button)
		{
			button.GridEditor = this;

			// prevents multiple add buttons
			if (button is AddButton)
				addButtons.Add(button as AddButton);
			else
				buttons.Add(button);

			RebuildButtons();
		}

		private void AddSeparator()
		{
			buttons.Add(null);

			RebuildButtons();
		}

		/// <summary>
		/// Add buttons go first, then the other buttons in order with separators; a drop-down of
		/// several add buttons uses the first one's image.
		/// </summary>
		private void RebuildButtons()
		{
			toolStrip.Items.Clear();
			if (addButtons.Count == 1)
				toolStrip.Items.Add(CreateButton(addButtons[0]));
			else if (addButtons.Count > 1)
			{
				ToolStripDropDownButton dropDownButton = new ToolStripDropDownButton(addButtons[0].Image);
				dropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
				foreach (AddButton addButton in addButtons)
					dropDownButton.DropDown.Items.Add(CreateMenuItem(addButton));
				toolStrip.Items.Add(dropDownButton);
			}
			foreach (GridButton button in buttons)
			{
				if (button == null)
					toolStrip.Items.Add(new ToolStripSeparator());
				else
					toolStrip.Items.Add(CreateButton(button));
			}
		}

		private ToolStripButton CreateButton(GridButton button)
		{
			ToolStripButton toolStripButton = new ToolStripButton(button.Text, button.Image);
			toolStripButton.DisplayStyle = button.DisplayStyle;
			toolStripButton.Click += delegate { button.OnClick(); };
			toolStripButton.Tag = button;
			return toolStripButton;
		}

		private ToolStripMenuItem CreateMenuItem(GridButton button)
		{
			ToolStripMenuItem toolStripButton = new ToolStripMenuItem(button.Text, button.Image);
			toolStripButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			toolStripButton.Click += delegate { button.OnClick(); };
			toolStripButton.Tag = button;
			return toolStripButton;
		}

		/// <summary>
		/// Only ToolStripButton items are updated, so the add drop-down and its menu items are left
		/// alone. With 4 rows and row 3 selected, move up is enabled (3 &gt; 0) and move down is
		/// disabled (3 &lt; 3 is false); edit and delete need exactly one selected cell.
		/// </summary>
		private void UpdateButtons()
		{
			int selectedIndex = grid.SelectedCells.Count == 1 ? grid.SelectedCells[0].RowIndex : -1;
			foreach (ToolStripItem item in toolStrip.Items)
			{
				if (item is ToolStripButton)
				{
					if (item.Tag is EditButton || item.Tag is DeleteButton)
						item.Enabled = selectedIndex != -1;
					else if (item.Tag is MoveUpButton)
						item.Enabled = selectedIndex > 0;
					else if (item.Tag is MoveDownButton)
						item.Enabled = selectedIndex < (grid.RowCount - 1);
				}
			}
		}

		/// <summary>
		/// The property type picks the column kind, and types not listed become read-only text
		/// columns. FillWeight comes from the attribute's weight and, with Fill sizing, splits the
		/// width proportionally: weights 1 and 3 give 25% and 75%. The weight must be positive.
		/// Columns start unsortable; Init enables sorting afterwards.
		/// </summary>
		private void CreateColumns(Type type, bool forceReadOnly)
		{
			foreach (PropertyInfo property in GetPropertiesTopDown(type))
			{
				GridEditorColumnAttribute[] attributes = (GridEditorColumnAttribute[]) property.GetCustomAttributes(typeof(GridEditorColumnAttribute), true);
				if (attributes.Length == 1)
				{
					GridEditorColumnAttribute attribute = attributes[0];

					string name = attribute.ColumnName;
					bool isEditable = attribute.IsEditable;
				    bool darkerBackground = attribute.DarkerBackground;

					columns.Add(property);

					Type t = property.PropertyType;
					DataGridViewColumn column;
					if (t.Equals(typeof (int)))
					{
						column = new DataGridViewTextBoxColumn();
					}
					else if (t.Equals(typeof (bool)))
					{
						// With RenderAsDropDown a bool is edited through a true/false combo
						// instead of a check box.
						if (attribute.RenderAsDropDown)
						{
							column = new DataGridViewComboBoxColumn();
							((DataGridViewComboBoxColumn)column).Items.Add(true);
							((DataGridViewComboBoxColumn)column).Items.Add(false);
						}
						else
							column = new DataGridViewCheckBoxColumn();						
					}
					else if (t.Equals(typeof (Image)))
					{
						column = new DataGridViewImageColumn();
					}
					else if (t.IsEnum)
					{
						column = new DataGridViewComboBoxColumn();
						foreach (string item in Enum.GetNames(t))
							((DataGridViewComboBoxColumn) column).Items.Add(item);
					}
					else if (t.Equals(typeof (string)))
					{
						column = new DataGridViewTextBoxColumn();
					}
					else
					{
						column = new DataGridViewTextBoxColumn();
						isEditable = false;
					}

					column.FillWeight = attribute.Weight;
					column.SortMode = DataGridViewColumnSortMode.NotSortable;
					column.HeaderText = name;
					column.ReadOnly = forceReadOnly || !isEditable;
				    if (darkerBackground)
				    {
				        column.DefaultCellStyle.BackColor = Color.LightGray;
				    }
					grid.Columns.Add(column);
				}
			}
		}

		public void RenameColumn(int columnNr, string newName)
		{
			EnsureGridIsInitialised();

			if (columnNr < 0 || columnNr >= grid.ColumnCount)
				throw new ArgumentOutOfRangeException("columnNr");
			if (newName == null)
				throw new ArgumentNullException("newName");

			grid.Columns[columnNr].HeaderText = newName;
		}

		public void SetEditMode(DataGridViewEditMode editMode)
		{
			grid.EditMode = editMode;
		}

		/// <summary>
		/// Recurses to the root type first, so properties declared higher in the hierarchy come
		/// first: Base declaring A and Derived declaring B give A, then B. This order sets the
		/// column order.
		/// </summary>
		private IEnumerable<PropertyInfo> GetPropertiesTopDown(Type type)
		{
			if (type.BaseType != null)
				foreach (PropertyInfo property in GetPropertiesTopDown(type.BaseType))
					yield return property;

			PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			foreach (PropertyInfo property in properties)
				yield return property;
		}

		private void grid_SelectionChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		/// <summary>
		/// Commits a check box click at once, so CellValueChanged fires on the click rather than
		/// when the cell is left.
		/// </summary>
		private void grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (grid.CurrentCell is DataGridViewCheckBoxCell && grid.IsCurrentCellDirty)
				grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>
		/// The header row (index -1) is ignored. The value is written to the object and then read
		/// back, so the cell shows what the property actually holds, such as a reverted int.
		/// Clearing the current cell leaves edit mode so the new value can be shown.
		/// </summary>
		private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			int rowIndex = e.RowIndex;
			int colIndex = e.ColumnIndex;
			if (rowIndex < 0)
				return;

			object objAtRow = grid.Rows[rowIndex].Tag;
			SetCell(objAtRow, colIndex, grid.Rows[rowIndex].Cells[colIndex].Value);

			WithoutRaisingEventsDo(() =>
			{
				// make datagrid view refresh only the changed value
				DataGridViewCell curCell = grid.CurrentCell;
				grid.CurrentCell = null;
				grid.Rows[rowIndex].Cells[colIndex].Value = GetCell(objAtRow, colIndex);
				grid.CurrentCell = curCell;
			});

			RaiseSomethingChanged();
		}

		private void grid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			RaiseSomethingChanged();
		}

		private void grid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
		{
			RaiseSomethingChanged();
		}

		/// <summary>
		/// A double-click on a data row acts as a click on the first edit button, if there is one.
		/// </summary>
		private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			int rowIndex = e.RowIndex;
			if (rowIndex < 0 || rowIndex >= grid.RowCount)
				return;

			foreach (ToolStripItem item in toolStrip.Items)
			{
				if (item.Tag is EditButton)
				{
					(item.Tag as EditButton).OnClick();
					break;
				}
			}
		}

		/// <summary>
		/// addCode returns the new object; after one Rebuild that object is selected if it is in
		/// the list, and a null return clears the selection.
		/// </summary>
		internal void AddNewRow(Func<object> addCode)
		{
			EnsureGridIsInitialised();

			grid.EndEdit();

			object newObject = null;
			IgnoreIncomingUpdates(() =>
			{
				newObject = addCode();
			});

			Rebuild();
			SetSelectedObject(newObject);
		}

		/// <summary>
		/// After deleting, the same row index is selected, clamped to the last row: deleting row 4
		/// of 5 selects row 3 of the remaining 4.
		/// </summary>
		internal void DeleteRow(Action<object> delete)
		{
			EnsureGridIsInitialised();

			if (grid.SelectedCells.Count != 1)
				return;

			int rowIndex = grid.SelectedCells[0].RowIndex;
			int columnIndex = grid.SelectedCells[0].ColumnIndex;

			grid.EndEdit();

			IgnoreIncomingUpdates(() =>
			{
				object obj = grid.Rows[rowIndex].Tag;
				delete(obj);
			});

			Rebuild();

			if (grid.RowCount > 0)
				grid.Rows[Math.Min(grid.RowCount - 1, rowIndex)].Cells[columnIndex].Selected = true;
		}

		/// <summary>
		/// Row 0 cannot move up. After the rebuild, the selection goes to rowIndex - 1, in the same
		/// column.
		/// </summary>
		internal void MoveRowUp(Action<object> moveUpCode)
		{
			EnsureGridIsInitialised();

			if (grid.SelectedCells.Count != 1)
				return;

			int rowIndex = grid.SelectedCells[0].RowIndex;
			int columnIndex = grid.SelectedCells[0].ColumnIndex;

			if (rowIndex == 0)
				return;

			grid.EndEdit();

			IgnoreIncomingUpdates(() =>
			{
				object obj = grid.Rows[rowIndex].Tag; // cannot pass 'list[rowIndex]' because it doesn't work for topLayoutPanel
				moveUpCode(obj);
			});

			Rebuild();

			grid[columnIndex, rowIndex - 1].Selected = true;
		}

		internal void MoveRowDown(Action<object> moveDownCode)
		{
			EnsureGridIsInitialised();

			if (grid.SelectedCells.Count != 1)
				return;

			int rowIndex = grid.SelectedCells[0].RowIndex;
			int columnIndex = grid.SelectedCells[0].ColumnIndex;

			// The last row cannot move down; selection then follows to rowIndex + 1.
			if (rowIndex == list.Count - 1)
				return;

			grid.EndEdit();

			IgnoreIncomingUpdates(() =>
			{
				object obj = grid.Rows[rowIndex].Tag;
				moveDownCode(obj);
			});

			Rebuild();

			grid[columnIndex, rowIndex + 1].Selected = true;
		}

		internal void EditRow(Action<object> editCode)
		{
			EnsureGridIsInitialised();

			if (grid.SelectedCells.Count != 1)
				return;

			grid.EndEdit();

			IgnoreIncomingUpdates(() =>
			{
				int index = grid.SelectedCells[0].RowIndex;
				object obj = grid.Rows[index].Tag;
				editCode(obj);
			});

			Rebuild();
		}

		/// <summary>
		/// General form of the actions above for any list change that needs no selected row.
		/// </summary>
		internal void Invoke(Action invokeCode)
		{
			EnsureGridIsInitialised();

			grid.EndEdit();

			IgnoreIncomingUpdates(invokeCode);

			Rebuild();
		}

		/// <summary>
		/// Checked only by Rebuild and RefreshContents; reset in finally so an exception in caller
		/// code does not leave updates blocked.
		/// </summary>
		private bool ignoreUpdates;
		private void IgnoreIncomingUpdates(Action code)
		{
			ignoreUpdates = true;
			try
			{
				code();
			}
			finally
			{
				ignoreUpdates = false;
			}
		}

		/// <summary>
		/// Detaches only the selection and value handlers; RowsAdded and RowsRemoved still raise
		/// SomethingChanged while code runs.
		/// </summary>
		private void WithoutRaisingEventsDo(Action code)
		{
			grid.SelectionChanged -= new EventHandler(grid_SelectionChanged);
			grid.CellValueChanged -= new DataGridViewCellEventHandler(grid_CellValueChanged);
			code();
			grid.SelectionChanged += new EventHandler(grid_SelectionChanged);
			grid.CellValueChanged += new DataGridViewCellEventHandler(grid_CellValueChanged);
		}

		private void EnsureGridIsInitialised()
		{
			if (!initialised)
				throw new InvalidOperationException("Please initialize the grid with Init first.");
		}
	}
}
