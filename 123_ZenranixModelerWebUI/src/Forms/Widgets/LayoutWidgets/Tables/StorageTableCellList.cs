/*
 * Lets a table's grid be read and written as a list of distinct cells, each carrying its rectangle
 * in its Db fields. Inserting places a cell into the grid from those fields. Enumerating
 * recomputes the rectangles from the grid and writes them back into the cells. Indexed access and
 * removal are not supported.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
    internal class StorageTableCellList : DefaultList<TableCell>
    {
        private readonly Table table;

        public StorageTableCellList(Table table)
        {
            this.table = table;
        }
        /// <summary>
        /// The index is ignored because placement comes from the cell's own fields. For example,
        /// left 1, width 2, top 0 and height 1 fill slots (1,0) and (2,0).
        /// </summary>
        public override void Insert(int index, TableCell item)
        {
            EnsureTableSize(item);
            foreach (var colIndex in Enumerable.Range(item.DbLeftColumnIndex, item.DbWidth))
                foreach (var rowIndex in Enumerable.Range(item.DbTopRowIndex, item.DbHeight))
                    table[colIndex, rowIndex] = item;
        }

        private void EnsureTableSize(TableCell item)
        {
            // Appends columns, then rows, until the rectangle fits. A 1x1 table and
            // DbRightColumnIndex 2 gains two columns.
            while (table.ColumnCount <= item.DbRightColumnIndex)
                table.InsertColumn(table.ColumnCount, false);

            while (table.RowCount <= item.DbBottomRowIndex)
                table.InsertRow(table.RowCount);
        }

        public override void RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        public override TableCell this[int index]
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override int Count
        {
            // Distinct counts a merged cell once, although it fills several slots.
            get { return table.Cells.Distinct().Count(); }
        }

        public override void Clear()
        {
            table.MakeOneByOne();
        }

        public override IEnumerator<TableCell> GetEnumerator()
        {
            List<TableCell> result = new List<TableCell>();
            Dictionary<TableCell, CellArea> cellAreas = TableUtil.GetCellAreas(table);
            result.AddRange(cellAreas.Select(pair =>
            {
                TableCell cell = pair.Key;
                CellArea area = pair.Value;
                cell.DbLeftColumnIndex = area.Left;
                cell.DbTopRowIndex = area.Top;
                cell.DbWidth = area.Width;
                cell.DbHeight = area.Height;
                return cell;
            }));
            
            return result.GetEnumerator();
        }
    }
}
