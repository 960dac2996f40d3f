/*
 * Extension methods for a grid table where a merged cell is a single TableCell object stored at
 * every grid position it covers. A cell's edges and size are never stored; they are found by
 * scanning the grid for that object. Merging first checks the neighbour with a CanMerge method,
 * then writes the cell into the neighbour's positions and deletes any row or column that has
 * become a duplicate of its neighbour. Moving a row or column unmerges spanning cells, deletes the
 * line, splits merges that cross the destination, and only then inserts. Table.Cellss holds one
 * list per column, indexed by row, and the indexer takes column then row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
    public static class TableUtil
    {
        #region formatting

        /// <summary>
        /// Formats as (columns,rows), using a bracketed range when the span is more than one. For
        /// example, a cell covering columns 1–2 in row 3 gives "([1,2],3)".
        /// </summary>
        public static string CellToString(this TableCell cell)
        {
            string verticalIndices = Height(cell) != 1
                ? string.Format("[{0},{1}]", cell.TopRowIndex(), cell.BottomRowIndex())
                : cell.TopRowIndex().ToString();
            string horizontalIndices = Width(cell) != 1 
                ? string.Format("[{0},{1}]", cell.LeftColumnIndex(), cell.RightColumnIndex())
                : cell.LeftColumnIndex().ToString();
            return "(" + horizontalIndices + "," + verticalIndices + ")";
        }

        #endregion

        #region merging

        /// <summary>
        /// Fails when the cell already touches the left edge of the table. Otherwise it takes the
        /// neighbour one column to the left in the cell's top row and applies the horizontal rules.
        /// </summary>
        public static Result CanMergeLeft(this TableCell cell)
        {
            if(cell.LeftColumnIndex == 0)
                return Result.Failure("Cell is leftmost cell");
            var leftPartner = cell.Table[cell.LeftColumnIndex - 1, cell.TopRowIndex()];
            return CanMergeHorizontal(cell, leftPartner);
        }

        /// <summary>
        /// Mirror of CanMergeLeft for the right edge; the partner is the cell just past the right
        /// column.
        /// </summary>
        public static Result CanMergeRight(this TableCell cell)
        {
            if(cell.RightColumnIndex() == cell.Table.ColumnCount - 1)
                return Result.Failure("Cell is rightmost cell");
            var rightPartner = cell.Table[cell.RightColumnIndex + 1, cell.TopRowIndex];
            return CanMergeHorizontal(cell, rightPartner);
        }

        /// <summary>
        /// The partner must cover exactly the same rows, so the merged result stays a rectangle.
        /// For example, a cell over rows 1–2 can join a partner over rows 1–2, but not one over
        /// rows 1–3. The partner must also hold no widget, because merging discards it.
        /// </summary>
        static Result CanMergeHorizontal(TableCell cell, TableCell partner)
        {
            bool compatible = partner.TopRowIndex() == cell.TopRowIndex() && partner.Height() == cell.Height();
            if(!compatible)
                return Result.Failure("Partner is incompatible");
            if(partner.Widget != null)
                return Result.Failure("Partner is not empty");
            return Result.Success();
        }

        public static Result CanMergeDown(this TableCell cell)
        {
            if(cell.BottomRowIndex() == cell.Table.RowCount - 1)
                return Result.Failure("Cell is bottom cell");
            var bottomPartner = cell.Table[cell.LeftColumnIndex, cell.BottomRowIndex + 1];
            return CanMergeVertical(cell, bottomPartner);
        }

        public static Result CanMergeUp(this TableCell cell)
        {
            if(cell.TopRowIndex == 0)
                return Result.Failure("Cell is top cell");
            var topPartner = cell.Table[cell.LeftColumnIndex, cell.TopRowIndex - 1];
            return CanMergeVertical(cell, topPartner);
        }

        /// <summary>
        /// Vertical counterpart of CanMergeHorizontal: the partner must cover the same columns and
        /// be empty.
        /// </summary>
        static Result CanMergeVertical(TableCell cell, TableCell partner)
        {
            bool compatible = partner.LeftColumnIndex() == cell.LeftColumnIndex() && partner.Width() == cell.Width();
            if(!compatible)
                return Result.Failure("Partner is incompatible");
            if(partner.Widget != null)
                return Result.Failure("Partner is not empty");
            return Result.Success();
        }

        public static Result CanUnmerge(this TableCell cell)
        {
            // Only a cell spanning more than one row or column passes.
            return Result.Conditional(cell.Height() > 1 || cell.Width() > 1, "Can only unmerge a merged cell");
        }

        #endregion

        #region row/column operations

        /// <summary>
        /// Refuses to remove the only row. The row is removed from Rows and from every column's
        /// cell list, so the two stay the same length.
        /// </summary>
        public static void DeleteRow(this Table table, int rowIndex)
        {
            if(table.RowCount == 1)
                throw new InvalidOperationException("Cannot delete last row");
            table.Rows.RemoveAt(rowIndex);
            foreach(var row in table.Cellss)
                row.RemoveAt(rowIndex);
        }

        /// <summary>
        /// After a vertical merge, two adjacent rows can hold the same cell object in every column.
        /// The lower row then adds nothing, and one copy is deleted. The index is stepped back so
        /// the row that moved into this slot is compared again. The bound is re-read on each pass,
        /// so the loop stops before RowCount reaches 1, and DeleteRow's last-row guard is never
        /// hit.
        /// </summary>
        private static void SimplifyRows(this Table table)
        {
            for(int rowIndex = 0; rowIndex < table.RowCount - 1; rowIndex++)
            {
                int rowIndex1 = rowIndex;
                if(Enumerable.Range(0, table.ColumnCount).All(columnIndex => table[columnIndex, rowIndex1] == table[columnIndex, rowIndex1 + 1]))
                {
                    table.DeleteRow(rowIndex);
                    rowIndex--;
                }
            }
        }

        /// <summary>
        /// Walks from right to left, so deleting a column never shifts a column that has not been
        /// checked yet. A column is dropped when every row holds the same cell as in the column to
        /// its left.
        /// </summary>
        private static void SimplifyColumns(this Table table)
        {
            for(int columnIndex = table.ColumnCount-1; columnIndex > 0; columnIndex--)
            {
                int columnIndex1 = columnIndex;
                if(Enumerable.Range(0, table.RowCount).All(rowIndex => table[columnIndex1, rowIndex] == table[columnIndex1 - 1, rowIndex]))
                {
                    table.DeleteColumn(columnIndex);
                }
            }
        }

        #endregion

        #region merge and unmerge

        /// <summary>
        /// Throws with the CanMergeRight message instead of merging an invalid pair.
        /// </summary>
        public static void MergeRight(this TableCell cell)
        {
            var result = cell.CanMergeRight();
            if(result.Failed)
                throw new InvalidOperationException(result.ErrorMessage);
            var rightPartner = cell.Table[cell.RightColumnIndex + 1, cell.TopRowIndex];
            MergeHorizontal(cell, rightPartner);
        }

        static void MergeHorizontal(TableCell cell, TableCell partner)
        {
            // Overwrites every grid position of the partner with this cell, so the partner object
            // drops out of the grid.
            foreach(var location in partner.GetLocations())
                cell.Table[location] = cell;
            cell.Table.SimplifyColumns();
        }

        public static void MergeLeft(this TableCell cell)
        {
            Result result = cell.CanMergeLeft();
            if(result.Failed)
                throw new InvalidOperationException(result.ErrorMessage);
            var leftPartner = cell.Table[cell.LeftColumnIndex - 1, cell.TopRowIndex];
            MergeHorizontal(cell, leftPartner);
        }

        public static void MergeDown(this TableCell cell)
        {
            Result result = cell.CanMergeDown();
            if(result.Failed)
                throw new InvalidOperationException(result.ErrorMessage);
            var bottomPartner = cell.Table[cell.LeftColumnIndex, cell.BottomRowIndex + 1];
            MergeVertical(cell, bottomPartner);
        }

        public static void MergeUp(this TableCell cell)
        {
            Result result = cell.CanMergeUp();
            if(result.Failed)
                throw new InvalidOperationException(result.ErrorMessage);
            var topPartner = cell.Table[cell.LeftColumnIndex, cell.TopRowIndex - 1];
            MergeVertical(cell, topPartner);
        }

        /// <summary>
        /// Same reassignment as MergeHorizontal, followed by row simplification instead of column
        /// simplification.
        /// </summary>
        static void MergeVertical(TableCell cell, TableCell partner)
        {
            foreach(var location in partner.GetLocations())
                cell.Table[location] = cell;
            cell.Table.SimplifyRows();
        }

        /// <summary>
        /// The cell keeps only its top-left position. Every other position it covered gets a new
        /// cell from the table, so it becomes 1×1.
        /// </summary>
        public static void Unmerge(this TableCell cell)
        {
            var topLeft = new IntVector2(LeftColumnIndex(cell), TopRowIndex(cell));
            foreach(var location in cell.GetLocations().Where(point => point != topLeft))
                cell.Table[location] = cell.Table.FreshCell();
        }

        #endregion

        #region dimensions

        public static int TopRowIndex(this TableCell cell)
        {
            // Returns the first row containing the cell, found by scanning columns from the left
            // and rows top-down. This relies on the cell forming a rectangle.
            return FindFirstRow(cell, true);
        }

        public static int BottomRowIndex(this TableCell cell)
        {
            return FindFirstRow(cell, false);
        }

        public static int LeftColumnIndex(this TableCell cell)
        {
            return FindFirstColumn(cell, true);
        }

        public static int RightColumnIndex(this TableCell cell)
        {
            return FindFirstColumn(cell, false);
        }

        /// <summary>
        /// For example, a cell covering rows 2–4 has height 4 − 2 + 1 = 3.
        /// </summary>
        public static int Height(this TableCell cell)
        {
            return cell.BottomRowIndex() - cell.TopRowIndex() + 1;
        }

        public static int Width(this TableCell cell)
        {
            return cell.RightColumnIndex() - cell.LeftColumnIndex() + 1;
        }

        /// <summary>
        /// For each column from the left, scans rows top-down, or bottom-up when downwards is
        /// false. It returns at the first column that contains the cell at all. It throws if no
        /// position holds the cell.
        /// </summary>
        private static int FindFirstRow(this TableCell tableCell, bool downwards)
        {
            foreach(int columnIndex in Enumerable.Range(0, tableCell.Table.ColumnCount))
            {
                IEnumerable<int> query = Enumerable.Range(0, tableCell.Table.RowCount);
                query = downwards ? query : query.Reverse();
                foreach(int rowIndex in query.Where(rowIndex => tableCell.Table[columnIndex, rowIndex] == tableCell))
                {
                    return rowIndex;
                }
            }
            throw new InvalidOperationException("cell is not in table");
        }

        /// <summary>
        /// Row-by-row counterpart of FindFirstRow. It returns the leftmost or rightmost column of
        /// the cell in the first row where the cell appears.
        /// </summary>
        private static int FindFirstColumn(this TableCell tableCell, bool rightwards)
        {
            for(int rowIndex = 0; rowIndex < tableCell.Table.RowCount; rowIndex++)
            {
                IEnumerable<int> query = Enumerable.Range(0, tableCell.Table.ColumnCount);
                query = rightwards ? query : query.Reverse();
                foreach(int columnIndex in query.Where(columnIndex => tableCell.Table[columnIndex, rowIndex] == tableCell))
                {
                    return columnIndex;
                }
            }
            throw new InvalidOperationException("cell is not in table");
        }

        #endregion

        #region view model support

        /// <summary>
        /// Meant for a row just inserted at rowIndex. If the cells above and below in a column are
        /// one object, the new row has cut through a vertical merge. The cell is then written into
        /// the new row so its positions stay contiguous. The first and last rows have no neighbour
        /// on both sides, so they are skipped.
        /// </summary>
        public static void InsertRowRepairBrokenMergedCells(this Table table, int rowIndex)
        {
            if(rowIndex == 0 || rowIndex == table.RowCount - 1)
                return;
            for(int c = 0; c < table.ColumnCount; c++)
            {
                var aboveCell = table[c, rowIndex - 1];
                var belowCell = table[c, rowIndex + 1];
                if(aboveCell == belowCell)
                    table[c, rowIndex] = aboveCell;
            }
        }

        /// <summary>
        /// Lazily yields (column, row) vectors for every row of the column.
        /// </summary>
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
        /// If the column object is already in the table, it is moved rather than inserted a second
        /// time.
        /// </summary>
        public static void InsertMoveColumn(this Table table, int index, TableColumn column, IList<TableCell> cells)
        {
            int existingIndex = table.Columns.IndexOf(column);
            if(existingIndex >= 0)
            {
                table.MoveColumn(existingIndex, index);
                return;
            }
            table.InsertColumn(index, column, cells);
        }

        /// <summary>
        /// Moves a column to a new location. Ensures that merged cells are unmerged that are not "at the edge" of the inserted location.
        /// </summary>
        public static void MoveColumn(this Table table, int fromColumnIndex, int toColumnIndex)
        {
            if(!MathUtil.IsWithin(0, fromColumnIndex, table.ColumnCount - 1))
                throw new ArgumentOutOfRangeException("fromColumnIndex");
            if(!MathUtil.IsWithin(0, toColumnIndex, table.ColumnCount))
                throw new ArgumentOutOfRangeException("toColumnIndex");

            // unmerge merged cells
            foreach(var cell in table.GetColumnCells(fromColumnIndex).Where(cell => cell.Width() > 1))
                cell.Unmerge();

            // The column and its cell list are captured before deletion, so the same objects can
            // be reinserted at the destination.
            var column = table.Columns[fromColumnIndex];
            var row = table.Cellss[fromColumnIndex];

            // first delete
            table.DeleteColumn(fromColumnIndex, false);

            // unmerge cells at the cut-off point
            SplitColumns(table, toColumnIndex);

            // then insert
            table.InsertColumn(toColumnIndex, column, row, false);
        }

        /// <summary>
        /// A cell at the destination column whose left edge lies further left spans the insertion
        /// point, so it is unmerged. When the destination is past the last column, nothing can be
        /// cut, and the method returns.
        /// </summary>
        private static void SplitColumns(Table table, int toColumnIndex)
        {
            if(toColumnIndex >= table.ColumnCount)
                return;
            foreach(var cell in table.GetColumnCells(toColumnIndex).Where(cell => LeftColumnIndex(cell) < toColumnIndex))
                cell.Unmerge();
        }

        /// <summary>
        /// A merged cell appears at several positions; Distinct yields each cell object once.
        /// </summary>
        public static IEnumerable<TableCell> GetCells(this Table table)
        {
            return table.Cellss.SelectMany(x => x).Distinct();
        }
        
        public static IEnumerable<TableCell> GetRowCells(this Table table, int rowIndex)
        {
            return GetRowLocations(table, rowIndex).Select(location => table[location]);
        }

        /// <summary>
        /// Row counterpart of InsertMoveColumn.
        /// </summary>
        public static void InsertMoveRow(this Table table, int index, TableRow row, IList<TableCell> cells)
        {
            int existingIndex = table.Rows.IndexOf(row);
            if(existingIndex >= 0)
            {
                table.MoveRow(existingIndex, index);
                return;
            }
            table.InsertRow(index, row, cells);
        }

        public static void InsertRow(this Table table, int index, TableRow row, IList<TableCell> cells)
        {
            // The index may equal RowCount, which appends the row. The cell list must supply
            // exactly one cell per column, matched to columns by position.
            if(!MathUtil.IsWithin(0, index, table.RowCount))
                throw new ArgumentOutOfRangeException("index");
            if(cells.Count != table.ColumnCount)
                throw new ArgumentException("cells");
            // Each column's list gets its new cell at the same row index before the row object
            // itself is inserted.
            for(int i = 0; i < table.Cellss.Count; i++)
            {
                table.Cellss[i].Insert(index, cells[i]);
            }
            table.Rows.Insert(index, row);

            // Fix is called on every inserted cell once both Cellss and Rows contain the new row.
            foreach(var cell in cells)
                cell.Fix();
        }

        /// <summary>
        /// Moves a row to a new location. Ensures that merged cells are unmerged that are not "at the edge" of the inserted location.
        /// </summary>
        public static void MoveRow(this Table table, int fromRowIndex, int toRowIndex)
        {
            if(!MathUtil.IsWithin(0, fromRowIndex, table.RowCount - 1))
                throw new ArgumentOutOfRangeException("fromRowIndex");
            if(!MathUtil.IsWithin(0, toRowIndex, table.RowCount))
                throw new ArgumentOutOfRangeException("toRowIndex");

            // unmerge merged cells
            foreach(var cell in table.GetRowCells(fromRowIndex).Where(cell => cell.Height() > 1))
                cell.Unmerge();

            var row = table.Rows[fromRowIndex];
            // Cells are read after the unmerge, so positions that were part of a tall cell are
            // moved as the fresh cells that replaced them.
            var cells = table.GetRowCells(fromRowIndex).ToList();

            // first delete
            table.DeleteRow(fromRowIndex);

            // unmerge cells at the cut-off point
            SplitRows(table, toRowIndex);

            // then insert
            table.InsertRow(Math.Min(toRowIndex, table.RowCount), row, cells); 
        }

        /// <summary>
        /// A cell in the destination row whose top lies above it spans the insertion point and is
        /// unmerged. For example, a cell over rows 1–2 with destination 2 has top 1 &lt; 2. A
        /// destination past the last row needs no split.
        /// </summary>
        private static void SplitRows(Table table, int toRowIndex)
        {
            if(toRowIndex >= table.RowCount)
                return;
            foreach(var cell in table.GetRowCells(toRowIndex).Where(cell => TopRowIndex(cell) < toRowIndex))
                cell.Unmerge();
        }

        /// <summary>
        /// Scans the grid row by row, so the first time a cell is met is its top-left corner, where
        /// a 1×1 area is created. Later sightings grow the width and height to cover them. For
        /// example, a cell over columns 1–2 and rows 0–1 starts at (1,0). Position (2,0) widens it
        /// to 2 − 1 + 1 = 2, and (1,1) makes it 2 high.
        /// </summary>
        public static Dictionary<TableCell, CellArea> GetCellAreas(this Table widget)
        {
            var cellAreas = new Dictionary<TableCell, CellArea>();
            for(int rowIndex = 0; rowIndex<widget.RowCount; rowIndex++)
            {
                for(int columnIndex = 0; columnIndex<widget.ColumnCount; columnIndex++)
                {
                    TableCell cell = widget[columnIndex, rowIndex];
                    CellArea area = cellAreas.GetOrCreate(cell, () => new CellArea(columnIndex, rowIndex, 1, 1));
                    area.Width = Math.Max(area.Width, columnIndex - area.Left + 1);
                    area.Height = Math.Max(area.Height, rowIndex - area.Top + 1);
                }
            }
            return cellAreas;
        }

        #endregion
    }
}
