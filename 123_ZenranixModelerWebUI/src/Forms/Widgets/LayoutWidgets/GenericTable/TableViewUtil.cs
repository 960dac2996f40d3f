/*
 * Provides the layout, painting, editing and context-action logic for a table view. Init fills the
 * view's cell grid and row and column headers. CalculateSizeInner then stores pixel column widths
 * and row heights on those headers. SetLocation reads the stored sizes back, so it must run after
 * sizing. The Register methods add row, column, delete, visibility and merge actions to the global
 * task registry, and each change runs through the undo manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;
using Zenranix.Modeler.Utility.TableSizeSelector;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
	public static class TableViewUtil
	{
		/// <summary>
		/// The colour the headers of a table (and of a master-detail region) fade to from white, as
		/// the column headers are drawn.
		/// </summary>
		public static readonly Color HEADER_COLOR = Color.FromArgb(224, 224, 224);

		/// <summary>
		/// Asks for a table size in a modal dropdown and returns false if it is cancelled or yields
		/// 0 by 0. Otherwise it grows the element to at least that many columns and rows as one
		/// undoable step and returns true.
		/// </summary>
		internal static bool InitializeView(this TableView view)
		{
			// The screen position of the mouse: the dropdown is a window of its own.
			var mousePos = Eto.Forms.Mouse.Position;
			// Stays 0 by 0 unless the dialog returns Ok, so the IsEmpty check below also covers
			// cancellation.
			var tableSize = new Size(0, 0);
			// The dropdown (a grid of 10 by 10 cells) opens slightly up and to the left of the mouse
			// so the pointer lands inside its grid.
			using (var tableSizeDialog = new Zenranix.Modeler.Controls.TableSizeSelector.TableSizeSelectorDropDown(new Eto.Drawing.Size(10, 10), new Eto.Drawing.Point((int)mousePos.X - 15, (int)mousePos.Y - 25)))
			{
				tableSizeDialog.ShowModal();
				if (tableSizeDialog.DialogResult == Eto.Forms.DialogResult.Ok)
					tableSize = new Size(tableSizeDialog.TableSize.Width, tableSizeDialog.TableSize.Height);
			}
			if (tableSize.IsEmpty)
			{
				return false;
			}

			UndoManager.JustDo(view, () => view.Element.EnsureMinimumSize(tableSize.Width, tableSize.Height));
			return true;
		}

		/// <summary>
		/// A merged cell is one view stored in every grid slot it covers. For example, a cell two
		/// columns wide at column 1, row 0 fills slots [1,0] and [2,0]. The grid is indexed
		/// [column, row].
		/// </summary>
		public static void Init(this TableView view)
		{
			// Distinct makes a merged cell, which GetCells may report more than once, get a single
			// view.
			var cellsViews = from cell in view.Element.GetCells().Distinct() select new TableCellView(view, cell);
			view.CellViews = new TableCellView[view.Element.ColumnCount, view.Element.RowCount];
			foreach (var cellView in cellsViews)
			{
				foreach (var location in TableCell.GetLocations(cellView.LeftColumnIndex, cellView.TopRowIndex, cellView.ColumnWidth, cellView.RowHeight))
				{
					view.CellViews[location.X, location.Y] = cellView;
				}
			}

			view.RowHeaders = Enumerable.Range(0, view.Element.RowCount).Select(view.NewTableRowView).ToList();
			view.ColumnHeaders = Enumerable.Range(0, view.Element.ColumnCount).Select(i => new TableColumnView(view, i)).ToList();
		}

		/// <summary>
		/// Flattens the grid, so a merged cell's view appears once per slot it covers; callers that
		/// need each cell once must use Distinct.
		/// </summary>
		static IEnumerable<TableCellView> ViewCells(this TableView view)
		{
			return view.CellViews.Cast<TableCellView>();
		}
		/// <summary>
		/// Reads the pixel widths that SetColumnWidths stored on the column headers.
		/// </summary>
		static IList<int> ColumnWidths(this TableView view)
		{
			return (from c in view.ColumnHeaders
					select c.Width).ToList();
		}

		/// <summary>
		/// With widths [50, 80, 60], column 2 starts at Left + 130 and ends (GetColumnEnd) at Left
		/// + 190.
		/// </summary>
		static int GetColumnStart(this TableView view, int columnIndex)
		{
			return view.GetCellsRectangle().Left + ColumnWidths(view).Take(columnIndex).Sum();
		}

		static int GetColumnEnd(this TableView view, int columnIndex)
		{
			return view.GetCellsRectangle().Left + ColumnWidths(view).Take(columnIndex + 1).Sum();
		}

		/// <summary>
		/// Merged cells are handled only at their bottom-left slot, where every row they span has
		/// already been measured and each cell is met once.
		/// </summary>
		static bool IsBottomLeftCorner(TableCellView tableCell, int columnIndex, int rowIndex)
		{
			return tableCell.LeftColumnIndex == columnIndex && tableCell.BottomRowIndex == rowIndex;
		}

		/// <summary>
		/// The left strip holds the row headers and the top strip holds the column headers; the
		/// cells fill the remaining area.
		/// </summary>
		const int ROW_BAR_WIDTH = 12;
		public const int COLUMN_BAR_HEIGHT = 12;
		static Rectangle GetCellsRectangle(this TableView view)
		{
			var rect = view.TableRectangle;
			return new Rectangle(rect.X + ROW_BAR_WIDTH, view.TableRectangle.Y + COLUMN_BAR_HEIGHT, GetCellsWidth(view.TableRectangle.Width), view.TableRectangle.Height - COLUMN_BAR_HEIGHT);
		}

		static int GetCellsWidth(int tableWidth)
		{
			return tableWidth - ROW_BAR_WIDTH;
		}

		/// <summary>
		/// Relies on CalculateSizeInner having run, because column starts and row heights come from
		/// the sizes it stored on the headers.
		/// </summary>
		public static void SetLocation(this TableView view, Graphics graphics, Point location)
		{
			var cellRectangle = GetCellsRectangle(view);
			var rowTop = cellRectangle.Top;
			for (var rowIndex = 0; rowIndex < view.Element.RowCount; rowIndex++)
			{
				for (var columnIndex = 0; columnIndex < view.Element.ColumnCount; columnIndex++)
				{
					var tableCell = view.CellViews[columnIndex, rowIndex];
					if (IsBottomLeftCorner(tableCell, columnIndex, rowIndex))
					{
						var columnStart = GetColumnStart(view, columnIndex);
						// A merged cell is made as tall as all the rows it spans, so it fills its
						// block.
						tableCell.SetPreferredHeight(RowHeights(view).Skip(tableCell.TopRowIndex).Take(tableCell.RowHeight).Sum());
						// The cell's top is the sum of the heights of the rows above its top row,
						// not rowTop, because the cell is placed at its bottom row.
						tableCell.SetLocation(graphics, new Point(columnStart, cellRectangle.Top + RowHeights(view).Take(tableCell.TopRowIndex).Sum()));
					}
				}
				// Row headers go at the caller's X in the left strip, and column headers go at the
				// caller's Y in the top strip.
				view.RowHeaders[rowIndex].SetLocation(graphics, new Point(location.X, rowTop));
				rowTop += RowHeights(view)[rowIndex];
			}
			for (var colIndex = 0; colIndex < view.ColumnHeaders.Count; colIndex++)
			{
				var columnStart = GetColumnStart(view, colIndex);
				view.ColumnHeaders[colIndex].SetLocation(graphics, new Point(columnStart, location.Y));
			}
		}

		/// <summary>
		/// Converts each column's stored width, in the table's width unit, to pixels that share the
		/// given cells width.
		/// </summary>
		static void SetColumnWidths(this TableView view, int cellsWidth)
		{
			var table = view.Element;
			var colWidths = from cw in table.Columns
							select new QualifiedLength(cw.Width, table.WidthUnit);
			var widths = ColumnContainerUtil.ComputeColumnPixelWidths(colWidths, cellsWidth);
			for (var idx = 0; idx < widths.Count; idx++)
			{
				view.ColumnHeaders[idx].Width = widths[idx];
			}
		}
		static IList<int> RowHeights(this TableView view)
		{
			return (from h in view.RowHeaders
					select h.Rectangle.Height).ToList();
		}

		/// <summary>
		/// The result always uses the full maxWidth; only the height is computed.
		/// </summary>
		public static Size CalculateSizeInner(this TableView view, Graphics graphics, int maxWidth)
		{
			SetColumnWidths(view, GetCellsWidth(maxWidth));

			// Starts from the header strip height and adds one height per row.
			var height = COLUMN_BAR_HEIGHT;

			foreach (var rowIndex in Enumerable.Range(0, view.Element.RowCount))
			{
				// A row where no cell ends gets height 0, because it is covered only by cells that
				// are measured in a lower row.
				var rowHeight = 0;
				for (var columnIndex = 0; columnIndex < view.Element.ColumnCount; columnIndex++)
				{
					var tableCell = view.CellViews[columnIndex, rowIndex];
					if (IsBottomLeftCorner(tableCell, columnIndex, rowIndex))
					{
						// Spans from the cell's left column start to its right column end, so a
						// merged cell is measured at its full width.
						var cellWidth = GetColumnEnd(view, tableCell.RightColumnIndex) - GetColumnStart(view, columnIndex);
						// Sums the heights of the earlier rows this cell spans. For a cell with
						// RowHeight 3 at rowIndex 3, Take(3) keeps rows 0–2 and Skip(1) leaves
						// rows 1 and 2. A single-row cell gets Skip(rowIndex) and sums 0.
						var alreadyUsedHeight = RowHeights(view).Take(rowIndex).Skip(rowIndex - tableCell.RowHeight + 1).Sum();
						var calculatedRowHeight = tableCell.CalculateSize(graphics, cellWidth).Height;
						// The cell's bottom row only has to supply the height that the rows above
						// it did not. Taking the maximum keeps the row tall enough for its tallest
						// cell.
						rowHeight = Math.Max(rowHeight, calculatedRowHeight - alreadyUsedHeight);
					}
				}
				view.RowHeaders[rowIndex].Height = rowHeight;
				height += rowHeight;
				view.RowHeaders[rowIndex].Width = ROW_BAR_WIDTH;
			}

			for (var columnIndex = 0; columnIndex < view.ColumnHeaders.Count; columnIndex++)
			{
				var columnStart = GetColumnStart(view, columnIndex);
				var columnWidth = GetColumnEnd(view, columnIndex) - columnStart;
				view.ColumnHeaders[columnIndex].CalculateSize(graphics, columnWidth);
			}
			return new Size(maxWidth, height);
		}

		/// <summary>
		/// Draws only the white background and border; cells and headers are separate children.
		/// </summary>
		public static void Paint(this TableView view, Graphics graphics)
		{
			graphics.FillRectangle(Brushes.White, view.TableRectangle);

			graphics.DrawRectangle(FormsDraw.LinePen, view.TableRectangle);
		}

		public static IEnumerable<IView> GetChildren(this TableView view)
		{
			// Distinct lists a merged cell once. Cells come first, then column headers, then row
			// headers.
			return view.ViewCells().Distinct().Cast<IView>().Concat(view.ColumnHeaders.Cast<IView>()).Concat(view.RowHeaders);
		}

		/// <summary>
		/// Deletes the row or column in the element and returns the view to select next. Any other
		/// view kind throws.
		/// </summary>
		public static IView RemoveChild(this TableView tableView, IMoveableView view)
		{
			var row = view as TableRowView;
			if (row != null)
			{
				tableView.Element.DeleteRow(row.RowIndex);
				return tableView.GetSelectionAfterRemove(tableView.RowHeaders, row);
			}
			var column = view as TableColumnView;
			if (column != null)
			{
				tableView.Element.DeleteColumn(column.ColumnIndex, true);
				return tableView.GetSelectionAfterRemove(tableView.ColumnHeaders, column);
			}
			throw new InvalidOperationException();

		}

		/// <summary>
		/// Covers the column header strip, right of the row bar; ColumnHeaders[0] means at least
		/// one column must exist.
		/// </summary>
		public static Rectangle GetColumnRectangle(this TableView view)
		{
			var rect = view.TableRectangle;
			return new Rectangle(rect.X + ROW_BAR_WIDTH, view.TableRectangle.Y, view.TableRectangle.Width - ROW_BAR_WIDTH, view.ColumnHeaders[0].Height);
		}

		/// <summary>
		/// The position is a dragged pixel X. The change in width is its distance from the column's
		/// current right edge, and the new width is resolved against the current cells width as one
		/// undoable "drag column" step.
		/// </summary>
		public static void SetColumnPosition(this TableView view, int index, int position)
		{
			UndoManager.Do(view.Element, "drag column", () =>
			{
				view.Element.ChangeColumnWidth(index, view.GetCellsRectangle().Width, position - view.GetColumnEnd(index));
			});
		}

		private static readonly Image conditionIcon = Resources.conditionalformatting;
		public static readonly Image MergeLeftIcon = Resources.MergeWithLeft;
		public static readonly Image MergeRightIcon = Resources.MergeWithRight;
		public static readonly Image MergeUpIcon = Resources.MergeWithAbove;
		public static readonly Image MergeDownIcon = Resources.MergeWithBelow;
		public static readonly Image UnmergeIcon = Resources.Unmerge;

		private const string ADD_ROWS_CATEGORY = "add rows";
		private const string ADD_COLUMNS_CATEGORY = "add columns";
		private const string DELETE_ACTIONS_CATEGORY = "non merged actions";
		private const string VISIBILITY_CATEGORY = "visiblity";
		private const string MERGE_CATEGORY = "merge cells";

		private static void RegisterMergeCells()
		{
			// Each category is registered with a number before its actions are added.
			GlobalTaskRegistry.Instance.RegisterCategory(MERGE_CATEGORY, 46);
			GlobalTaskRegistry.Instance.RegisterType<TableCellView>((o, registry) =>
			{
				// Merge left attaches the action to the CanMergeLeft result with WithValue. The
				// other merge actions pass their Can… result as a separate argument.
				registry.RegisterAction("Merge left", o.TableCell.CanMergeLeft().WithValue<Action>(()=>UndoManager.Do(o.TableCell, MERGE_CATEGORY, () => o.TableCell.MergeLeft())), MERGE_CATEGORY, MergeLeftIcon);
				registry.RegisterAction("Merge right", () => UndoManager.Do(o.TableCell, MERGE_CATEGORY, () => o.TableCell.MergeRight()), MERGE_CATEGORY, o.TableCell.CanMergeRight(), MergeRightIcon);
				registry.RegisterAction("Merge up", () => UndoManager.Do(o.TableCell, MERGE_CATEGORY, () => o.TableCell.MergeUp()), MERGE_CATEGORY, TableUtil.CanMergeUp(o.TableCell), MergeUpIcon); 
				registry.RegisterAction("Merge down", () => UndoManager.Do(o.TableCell, MERGE_CATEGORY, () => o.TableCell.MergeDown()), MERGE_CATEGORY, o.TableCell.CanMergeDown(), MergeDownIcon); 
				registry.RegisterAction("Unmerge", () => UndoManager.Do(o.TableCell, MERGE_CATEGORY, () => o.TableCell.Unmerge()), MERGE_CATEGORY, o.TableCell.CanUnmerge(), UnmergeIcon);				
			});
		}

		private static void RegisterTableColumnPart()
		{
			GlobalTaskRegistry.Instance.RegisterCategory(ADD_COLUMNS_CATEGORY, 32);
			GlobalTaskRegistry.Instance.RegisterType<TableColumnView>((o, registry) =>
				{
					registry.RegisterAction("Add column left", () =>
					{
						// A new column at the left column index pushes the current column right,
						// while RightColumnIndex + 1 inserts just past it.
						UndoManager.Do(o, "add column left", () => o.Table.InsertColumn(o.LeftColumnIndex, true));
					}, ADD_COLUMNS_CATEGORY);
					registry.RegisterAction("Add column right", () =>
					{
						UndoManager.Do(o, "add column right", () => o.Table.InsertColumn(o.RightColumnIndex+1, true));
					}, ADD_COLUMNS_CATEGORY);

				});
		}		

		private static void RegisterTableRowPart()
		{
			GlobalTaskRegistry.Instance.RegisterCategory(ADD_ROWS_CATEGORY, 31);

			GlobalTaskRegistry.Instance.RegisterType<TableRowView>((o, registry) =>
			{
				registry.RegisterAction("Add row above", () =>
				{
					// Mirrors the column actions: inserting at TopRowIndex goes above the row, and
					// BottomRowIndex + 1 goes below it.
					UndoManager.Do(o, "add row above", () => o.Table.InsertRow(o.TopRowIndex));
				}, ADD_ROWS_CATEGORY);
				registry.RegisterAction("Add row below", () =>
				{
					UndoManager.Do(o, "add row below", () => o.Table.InsertRow(o.BottomRowIndex + 1));
				}, ADD_ROWS_CATEGORY);
			});
		}

		/// <summary>
		/// Registers all five action groups in one call.
		/// </summary>
		public static void RegisterITable()
		{
			RegisterTableRowPart();
			RegisterTableColumnPart();
			RegisterDeleteActions();
			RegisterVisibilityActions();
			RegisterMergeCells();
		}

		static void RegisterVisibilityActions()
		{
			GlobalTaskRegistry.Instance.RegisterCategory(VISIBILITY_CATEGORY, 45);
			GlobalTaskRegistry.Instance.RegisterType<TableCellView>((cell, registry) =>
			{
				var rowIndex = cell.TopRowIndex;
				// The action edits the condition of the row at the cell's top, so a merged cell
				// only offers its first row.
				var tableRowView = cell.ContainerView.RowHeaders[rowIndex];
				if (tableRowView != null)
				{
					// Offered unconditionally, since its result is always Success.
					registry.RegisterAction("Edit condition for visible for this row.. ", tableRowView.EditCondition, VISIBILITY_CATEGORY,
						Result.Success(), conditionIcon);
				}
			});
		}

		static void RegisterDeleteActions()
		{
			GlobalTaskRegistry.Instance.RegisterCategory(DELETE_ACTIONS_CATEGORY, 49);

			GlobalTaskRegistry.Instance.RegisterType<TableCellView>((cell, registry) =>
			{

				// Row deletion is allowed only for a cell one row tall in a table with more than
				// one row. Both messages are combined with And.
				var canDeleteRow = Result.Conditional(cell.Element.Height == 1, "Cannot delete rows of cells that span multiple rows")
					.And(Result.Conditional(cell.Element.Container.RowCount > 1, "Cannot delete the last row of a table"));
				// Captured when the menu is built, so the action deletes the row the cell was in
				// at that moment.
				var rowIndex = cell.TopRowIndex;
				registry.RegisterAction("Delete row", canDeleteRow.WithValue<Action>(() =>
					UndoManager.Do(cell, "delete row", () => cell.Table.DeleteRow(rowIndex))), DELETE_ACTIONS_CATEGORY);

				// Column deletion follows the same rules as row deletion, applied to columns: the
				// cell must be one column wide and the table must have more than one column.
				var canDeleteColumn = Result.Conditional(cell.Element.Width == 1, "Cannot delete columns of cells that span multiple columns")
					.And(Result.Conditional(cell.Element.Container.ColumnCount > 1, "Cannot delete the last column of a table"));
				registry.RegisterAction("Delete column", () =>
				UndoManager.Do(cell, "delete column", () => cell.Table.DeleteColumn(cell.LeftColumnIndex, true)), DELETE_ACTIONS_CATEGORY, canDeleteColumn);
			});
		}



		/// <summary>
		/// At least one row must always remain.
		/// </summary>
		public static bool CanRowBeDeleted(TableRowView tableRowView)
		{
			return tableRowView.Table.RowCount > 1;
		}

		public static bool CanInsertElement(TableRowView me, object elementViewType)
		{
			// Anything that is not a row view, or a row from another table, is refused.
			var row = elementViewType as TableRowView;
			// can only insert rows from within the same table
			return row != null && me.Table == row.Table;
		}
	}
}
