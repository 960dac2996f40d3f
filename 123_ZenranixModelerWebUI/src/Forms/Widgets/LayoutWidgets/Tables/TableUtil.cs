/*
 * Extension methods that query and edit a table whose grid holds one cell reference per slot. A
 * merged cell is referenced from every slot it covers, so positions and spans are found by
 * scanning the grid. Merges run the matching CanMerge check, give the partner's slots to the cell,
 * and then delete rows or columns that became duplicates. Unmerging gives every slot but the
 * top-left a fresh cell. MoveColumn and MoveRow unmerge cells the move would cut, then delete and
 * reinsert. Cellss holds one list of cells per column, indexed by row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
    public static class TableUtil
    {
        /// <summary>
        /// Formats a cell as (columns,rows), each part a single index or an inclusive [first,last]
        /// range. A cell over columns 1–2 in row 0 gives ([1,2],0).
        /// </summary>
        public static string CellToString(this TableCell cell)
        {
            string rows = Height(cell) == 1 ? TopRowIndex(cell).ToString() : "[" + TopRowIndex(cell) + "," + BottomRowIndex(cell) + "]";
            string columns = Width(cell) == 1 ? LeftColumnIndex(cell).ToString() : "[" + LeftColumnIndex(cell) + "," + RightColumnIndex(cell) + "]";

            return "(" + columns + "," + rows + ")";
        }

        public static Result CanMergeLeft(this TableCell cell)
        {
            if (cell.LeftColumnIndex == 0)
            {
                return Result.Failure("Cell is leftmost cell");
            }

            TableCell partner = cell.Table[cell.LeftColumnIndex - 1, TopRowIndex(cell)];

            return CanMergeHorizontal(cell, partner);
        }

        /// <summary>
        /// Fails for the rightmost cell. Otherwise the partner is the cell just right of this
        /// cell's right edge, in its top row.
        /// </summary>
        public static Result CanMergeRight(this TableCell cell)
        {
            if (RightColumnIndex(cell) == cell.Table.ColumnCount - 1)
            {
                return Result.Failure("Cell is rightmost cell");
            }

            TableCell partner = cell.Table[cell.RightColumnIndex + 1, cell.TopRowIndex];

            return CanMergeHorizontal(cell, partner);
        }

        /// <summary>
        /// Allowed only when the partner covers exactly the same rows and holds no widget, so the
        /// merged cell keeps a rectangle and no widget is dropped from the grid. A one-row cell
        /// beside a two-row cell fails as incompatible.
        /// </summary>
        private static Result CanMergeHorizontal(TableCell cell, TableCell partner)
        {
            if (TopRowIndex(partner) != TopRowIndex(cell) || Height(partner) != Height(cell))
            {
                return Result.Failure("Partner is incompatible");
            }
            if (partner.Widget != null)
            {
                return Result.Failure("Partner is not empty");
            }
            return Result.Success();
        }

        public static Result CanMergeDown(this TableCell cell)
        {
            if (BottomRowIndex(cell) == cell.Table.RowCount - 1)
            {
                return Result.Failure("Cell is bottom cell");
            }

            TableCell partner = cell.Table[cell.LeftColumnIndex, cell.BottomRowIndex + 1];

            return CanMergeVertical(cell, partner);
        }

        public static Result CanMergeUp(this TableCell cell)
        {
            if (cell.TopRowIndex == 0)
            {
                return Result.Failure("Cell is top cell");
            }

            TableCell partner = cell.Table[cell.LeftColumnIndex, cell.TopRowIndex - 1];

            return CanMergeVertical(cell, partner);
        }

        /// <summary>
        /// Vertical counterpart of CanMergeHorizontal: the partner must span exactly the same
        /// columns and be empty.
        /// </summary>
        private static Result CanMergeVertical(TableCell cell, TableCell partner)
        {
            if (LeftColumnIndex(partner) != LeftColumnIndex(cell) || Width(partner) != Width(cell))
            {
                return Result.Failure("Partner is incompatible");
            }
            if (partner.Widget != null)
            {
                return Result.Failure("Partner is not empty");
            }
            return Result.Success();
        }

        /// <summary>
        /// Only a cell covering more than one slot in either direction can be unmerged.
        /// </summary>
        public static Result CanUnmerge(this TableCell cell)
        {
            return Result.Conditional(Height(cell) > 1 || Width(cell) > 1, "Can only unmerge a merged cell");
        }

        /// <summary>
        /// Removes the row, and the same index from every column list, so Rows and Cellss stay
        /// aligned. A table never drops below one row through this method.
        /// </summary>
        public static void DeleteRow(this Table table, int rowIndex)
        {
            if (table.RowCount == 1)
            {
                throw new InvalidOperationException("Cannot delete last row");
            }
            table.Rows.RemoveAt(rowIndex);
            foreach (UndoAwareList<TableCell> list in table.Cellss)
            {
                list.RemoveAt(rowIndex);
            }
        }

        /// <summary>
        /// Deletes a row whose every slot holds the same cell as the row below, which a vertical
        /// merge can leave. After a delete the index is stepped back, so the row that moved up into
        /// it is compared again. The bound is re-read each pass because RowCount shrinks. One
        /// column with two rows both holding A ends as a single row.
        /// </summary>
        private static void SimplifyRows(this Table table)
        {
            for (int rowIndex = 0; rowIndex < table.RowCount - 1; rowIndex++)
            {
                if (!Enumerable.Range(0, table.ColumnCount).Any(columnIndex => table[columnIndex, rowIndex] != table[columnIndex, rowIndex + 1]))
                {
                    table.DeleteRow(rowIndex);
                    rowIndex--;
                }
            }
        }

        /// <summary>
        /// Walks from the last column down to 1, so deleting a column never shifts one still to be
        /// checked. A column equal to its left neighbour in every row is deleted.
        /// </summary>
        private static void SimplifyColumns(this Table table)
        {
            for (int columnIndex = table.ColumnCount - 1; columnIndex > 0; columnIndex--)
            {
                if (Enumerable.Range(0, table.RowCount).All(rowIndex => table[columnIndex, rowIndex] == table[columnIndex - 1, rowIndex]))
                {
                    table.DeleteColumn(columnIndex);
                }
            }
        }

        /// <summary>
        /// Throws with the CanMergeRight message when the merge is not allowed. The other three
        /// merge methods use the same check-then-merge shape.
        /// </summary>
        public static void MergeRight(this TableCell cell)
        {
            Result can = cell.CanMergeRight();
            if (can.Failed)
            {
                throw new InvalidOperationException(can.ErrorMessage);
            }

            TableCell partner = cell.Table[cell.RightColumnIndex + 1, cell.TopRowIndex];
            MergeHorizontal(cell, partner);
        }

        /// <summary>
        /// Every slot of the partner is given to the cell, then duplicate columns are collapsed.
        /// With A B over C D, merging A right gives A A over C D and no column is deleted. In a
        /// single row, A A collapses to one column.
        /// </summary>
        private static void MergeHorizontal(TableCell cell, TableCell partner)
        {
            foreach (IntVector2 location in partner.GetLocations())
            {
                cell.Table[location] = cell;
            }
            cell.Table.SimplifyColumns();
        }

        public static void MergeLeft(this TableCell cell)
        {
            Result can = cell.CanMergeLeft();
            if (can.Failed)
            {
                throw new InvalidOperationException(can.ErrorMessage);
            }

            TableCell partner = cell.Table[cell.LeftColumnIndex - 1, cell.TopRowIndex];
            MergeHorizontal(cell, partner);
        }

        public static void MergeDown(this TableCell cell)
        {
            Result can = cell.CanMergeDown();
            if (can.Failed)
            {
                throw new InvalidOperationException(can.ErrorMessage);
            }

            TableCell partner = cell.Table[cell.LeftColumnIndex, cell.BottomRowIndex + 1];
            MergeVertical(cell, partner);
        }


        public static void MergeUp(this TableCell cell)
        {
            Result can = cell.CanMergeUp();
            if (can.Failed)
            {
                throw new InvalidOperationException(can.ErrorMessage);
            }

            TableCell partner = cell.Table[cell.LeftColumnIndex, cell.TopRowIndex - 1];
            MergeVertical(cell, partner);
        }

        /// <summary>
        /// Same as MergeHorizontal, but it collapses duplicate rows, since a vertical merge can
        /// make two rows identical.
        /// </summary>
        private static void MergeVertical(TableCell cell, TableCell partner)
        {
            foreach (IntVector2 location in partner.GetLocations())
            {
                cell.Table[location] = cell;
            }
            cell.Table.SimplifyRows();
        }

        /// <summary>
        /// The cell keeps only its top-left slot, and each other slot gets its own fresh cell from
        /// the table. A 2x2 cell becomes that cell plus three new ones.
        /// </summary>
        public static void Unmerge(this TableCell cell)
        {
            IntVector2 topLeft = new IntVector2(LeftColumnIndex(cell), TopRowIndex(cell));
            foreach (IntVector2 point in cell.GetLocations().Where(point => point != topLeft))
            {
                cell.Table[point] = cell.Table.FreshCell();
            }
        }

        public static int TopRowIndex(this TableCell cell)
        {
            return cell.FindFirstRow(true);
        }

        public static int BottomRowIndex(this TableCell cell)
        {
            return cell.FindFirstRow(false);
        }

        public static int LeftColumnIndex(this TableCell cell)
        {
            return cell.FindFirstColumn(true);
        }

        public static int RightColumnIndex(this TableCell cell)
        {
            return cell.FindFirstColumn(false);
        }

        /// <summary>
        /// The span is inclusive: a cell from row 2 to row 4 has height 4 - 2 + 1 = 3.
        /// </summary>
        public static int Height(this TableCell cell)
        {
            return BottomRowIndex(cell) - TopRowIndex(cell) + 1;
        }

        public static int Width(this TableCell cell)
        {
            return RightColumnIndex(cell) - LeftColumnIndex(cell) + 1;
        }

        /// <summary>
        /// Scans columns left to right and, in each, rows top-down or bottom-up, returning the
        /// first row that holds the cell. The first column containing the cell decides the answer,
        /// and every call scans the grid again. Throws when no slot holds the cell.
        /// </summary>
        private static int FindFirstRow(this TableCell tableCell, bool downwards)
        {
            foreach (int columnIndex in Enumerable.Range(0, tableCell.Table.ColumnCount))
            {
                IEnumerable<int> range = Enumerable.Range(0, tableCell.Table.RowCount);
                range = downwards ? range : range.Reverse();
                foreach (int rowIndex in range.Where(rowIndex => tableCell.Table[columnIndex, rowIndex] == tableCell))
                {
                    return rowIndex;
                }
            }
            throw new InvalidOperationException("cell is not in table");
        }

        private static int FindFirstColumn(this TableCell tableCell, bool rightwards)
        {
            foreach (int rowIndex in Enumerable.Range(0, tableCell.Table.RowCount))
            {
                IEnumerable<int> range = Enumerable.Range(0, tableCell.Table.ColumnCount);
                range = rightwards ? range : range.Reverse();

                foreach (int columnIndex in range.Where(columnIndex => tableCell.Table[columnIndex, rowIndex] == tableCell))
                {
                    return columnIndex;
                }
            }
            throw new InvalidOperationException("cell is not in table");
        }

        /// <summary>
        /// Expects the new row to exist at rowIndex already. Where the slots above and below hold
        /// the same cell, that cell spanned the insertion point, so the new slot gets it too and
        /// the span stays unbroken. The first and last rows lack a neighbour on one side and are
        /// left as they are.
        /// </summary>
        public static void InsertRowRepairBrokenMergedCells(this Table table, int rowIndex)
        {
            if (rowIndex == 0 || rowIndex == table.RowCount - 1)
            {
                return;
            }
            for (int columnIndex = 0; columnIndex < table.ColumnCount; columnIndex++)
            {
                TableCell above = table[columnIndex, rowIndex - 1];
                TableCell below = table[columnIndex, rowIndex + 1];
                if (above == below)
                {
                    table[columnIndex, rowIndex] = above;
                }
            }
        }

        private static IEnumerable<IntVector2> GetColumnLocations(this Table table, int columnIndex)
        {
            return Enumerable.Range(0, table.RowCount).Select(rowIndex => new IntVector2(columnIndex, rowIndex));
        }

        private static IEnumerable<TableCell> GetColumnCells(this Table table, int columnIndex)
        {
            return GetColumnLocations(table, columnIndex).Select(location => table[location]);
        }

        private static IEnumerable<IntVector2> GetRowLocations(this Table table, int rowIndex)
        {
            return Enumerable.Range(0, table.ColumnCount).Select(columnIndex => new IntVector2(columnIndex, rowIndex));
        }

        /// <summary>
        /// A column already in the table is moved to index; otherwise it is inserted there with the
        /// given cells.
        /// </summary>
        public static void InsertMoveColumn(this Table table, int index, TableColumn column, IList<TableCell> cells)
        {
            int oldIndex = table.Columns.IndexOf(column);
            if (oldIndex >= 0)
            {
                table.MoveColumn(oldIndex, index);
            }
            else
            {
                table.InsertColumn(index, column, cells);
            }
        }

        /// <summary>
        /// fromColumnIndex must name an existing column, while toColumnIndex may equal ColumnCount.
        /// </summary>
        public static void MoveColumn(this Table table, int fromColumnIndex, int toColumnIndex)
        {
            if (!MathUtil.IsWithin(0, fromColumnIndex, table.ColumnCount - 1))
            {
                throw new ArgumentOutOfRangeException("fromColumnIndex");
            }
            if (!MathUtil.IsWithin(0, toColumnIndex, table.ColumnCount))
            {
                throw new ArgumentOutOfRangeException("toColumnIndex");
            }

            // Cells in the source column that span several columns are unmerged first, so removing
            // the column cuts no cell. After this the column holds only single-column cells.
            foreach (TableCell cell in table.GetColumnCells(fromColumnIndex).Where(cell => cell.Width() > 1))
            {
                cell.Unmerge();
            }
            TableColumn column = table.Columns[fromColumnIndex];
            // The column's cell list is captured before deletion, so the same cells are reinserted
            // at the target.
            UndoAwareList<TableCell> cells = table.Cellss[fromColumnIndex];
            table.DeleteColumn(fromColumnIndex, false);
            table.SplitColumns(toColumnIndex);
            table.InsertColumn(toColumnIndex, column, cells, false);
        }

        /// <summary>
        /// Cells in the target column that start further left would be split by an insert there, so
        /// they are unmerged. No split is needed when the target is at or past the end.
        /// </summary>
        private static void SplitColumns(this Table table, int toColumnIndex)
        {
            if (toColumnIndex >= table.ColumnCount)
            {
                return;
            }

            foreach (TableCell cell in table.GetColumnCells(toColumnIndex).Where(cell => LeftColumnIndex(cell) < toColumnIndex))
            {
                cell.Unmerge();
            }
        }

        /// <summary>
        /// Distinct lists each merged cell once, in column-then-row order of first appearance.
        /// </summary>
        public static IEnumerable<TableCell> GetCells(this Table table)
        {
            return table.Cellss.SelectMany(x => x).Distinct();
        }

        public static IEnumerable<TableCell> GetRowCells(this Table table, int rowIndex)
        {
            return table.GetRowLocations(rowIndex).Select(location => table[location]);
        }

        public static void InsertMoveRow(this Table table, int index, TableRow row, IList<TableCell> cells)
        {
            int oldIndex = table.Rows.IndexOf(row);
            if (oldIndex >= 0)
            {
                table.MoveRow(oldIndex, index);
            }
            else
            {
                table.InsertRow(index, row, cells);
            }
        }

        /// <summary>
        /// index may equal RowCount to append, and cells must hold one cell per column. cells[i]
        /// goes into column list i before the row itself is inserted, and widgets in the inserted
        /// cells then get PostInsertWidget.
        /// </summary>
        public static void InsertRow(this Table table, int index, TableRow row, IList<TableCell> cells)
        {
            if (!MathUtil.IsWithin(0, index, table.RowCount))
            {
                throw new ArgumentOutOfRangeException("index");
            }
            if (cells.Count != table.ColumnCount)
            {
                throw new ArgumentException("cells");
            }

            for (int i = 0; i < table.Cellss.Count; i++)
            {
                table.Cellss[i].Insert(index, cells[i]);
            }
            table.Rows.Insert(index, row);
            foreach (var cell in cells)
            {
                if (cell.Widget != null)
                {
                    FormsElementUtil.PostInsertWidget(cell.Widget);
                }
            }
        }

        public static void MoveRow(this Table table, int fromRowIndex, int toRowIndex)
        {
            if (!MathUtil.IsWithin(0, fromRowIndex, table.RowCount - 1))
            {
                throw new ArgumentOutOfRangeException("fromRowIndex");
            }
            if (!MathUtil.IsWithin(0, toRowIndex, table.RowCount))
            {
                throw new ArgumentOutOfRangeException("toRowIndex");
            }

            foreach (TableCell cell in table.GetRowCells(fromRowIndex).Where(cell => cell.Height() > 1))
            {
                cell.Unmerge();
            }
            TableRow row = table.Rows[fromRowIndex];
            // Copied into a new list before DeleteRow removes these entries from the column lists.
            List<TableCell> cells = table.GetRowCells(fromRowIndex).ToList();
            table.DeleteRow(fromRowIndex);
            // Clamped because the table has just lost a row. With 4 rows, moving row 0 to 4
            // deletes it, leaves 3 rows and appends the row at index 3.
            toRowIndex = Math.Min(toRowIndex, table.RowCount);
            table.SplitRows(toRowIndex);
            table.InsertRow(toRowIndex, row, cells);
        }

        /// <summary>
        /// Row counterpart of SplitColumns: cells in the target row that begin above it are
        /// unmerged.
        /// </summary>
        private static void SplitRows(this Table table, int toRowIndex)
        {
            if (toRowIndex >= table.RowCount)
            {
                return;
            }

            foreach (TableCell cell in table.GetRowCells(toRowIndex).Where(cell => TopRowIndex(cell) < toRowIndex))
            {
                cell.Unmerge();
            }
        }

        public static Dictionary<TableCell, CellArea> GetCellAreas(this Table widget)
        {
            // Dictionary contains has mappings from cells -> cell area in table
            var result = new Dictionary<TableCell, CellArea>();

            for (int rowIndex = 0; rowIndex < widget.RowCount;rowIndex++)
                for (int columnIndex = 0; columnIndex < widget.ColumnCount; columnIndex++)
                {
                    TableCell tableCell = widget[columnIndex, rowIndex];
                    // The scan is row-major, so a cell is first met at its top-left slot, and
                    // later slots only widen or heighten its area. A cell over columns 1–2 and
                    // rows 0–1 starts as 1x1 at (1,0); (2,0) makes the width 2 and (1,1) makes the
                    // height 2.
                    CellArea cellArea = result.GetOrCreate(tableCell, () => new CellArea(columnIndex, rowIndex, 1, 1));
                    cellArea.Width = Math.Max(cellArea.Width, columnIndex - cellArea.Left + 1);
                    cellArea.Height = Math.Max(cellArea.Height, rowIndex - cellArea.Top + 1);
                }

            return result;
        }
    }
}
