/*
 * Presents the cells of a Table as a list. Each inserted cell is written into every grid slot it
 * spans, and cell positions are rebuilt from the grid when the list is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
	/// <summary>
	/// Readonly list of cells that imitates the structure used by TableCellList.
	/// Cell locations and sizes are calculated based on what they are in the table.
	/// Modifications can be made by getting the table first.
	/// </summary>
	internal class StorageTableCellList: DefaultList<TableCell>
	{
		private readonly Table table;

		public StorageTableCellList(Table table)
		{
			this.table = table;
		}

		/// <summary>
		/// The index argument is not used. Placement comes from the cell's Db fields, and the table
		/// grows first so the writes stay in range.
		/// </summary>
		public override void Insert(int index, TableCell item)
		{
			EnsureTableSize(item);
			foreach (var x in Enumerable.Range(item.DbLeftColumnIndex, item.DbWidth))
				foreach (var y in Enumerable.Range(item.DbTopRowIndex, item.DbHeight))
					table[x, y] = item;
		}

		private void EnsureTableSize(TableCell item)
		{
			// Columns and rows are appended at the end until the cell's right and bottom indices
			// exist. For example, a 3-column table and a right index of 4 gain two columns.
			while (table.ColumnCount <= item.DbRightColumnIndex)
				table.InsertColumn(table.ColumnCount, false);

			while (table.RowCount <= item.DbBottomRowIndex)
				table.InsertRow(table.RowCount);
		}

		public override void RemoveAt(int index)
		{
			throw new System.NotSupportedException();
		}

		public override TableCell this[int index]
		{
			get { throw new System.NotSupportedException(); }
			set { throw new System.NotSupportedException(); }
		}

		public override int Count
		{
			// Distinct counts a cell once even when it fills several slots.
			get { return table.Cells.Distinct().Count(); }
		}

		public override void Clear()
		{
			table.MakeOneByOne();
		}

		public override IEnumerator<TableCell> GetEnumerator()
		{
			var list = new List<TableCell>();
			var areaMap = table.GetCellAreas();
			list.AddRange(areaMap.Select(pair =>
			{
				var cell = pair.Key;
				// Each cell's own Db fields are overwritten with the area the table reports, so
				// enumerating also refreshes the cell's stored position.
				cell.DbLeftColumnIndex = pair.Value.Left;
				cell.DbTopRowIndex = pair.Value.Top;
				cell.DbWidth = pair.Value.Width;
				cell.DbHeight = pair.Value.Height;
				return cell;
			}));
			return list.GetEnumerator();
		}
	}
}
