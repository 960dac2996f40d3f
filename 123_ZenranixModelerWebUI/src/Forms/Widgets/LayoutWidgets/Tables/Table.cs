using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
	/// <summary>
	/// A table of rows and columns whose cells each hold at most one widget. The grid is indexed
	/// [column, row]; a merged cell stands at every position it covers. Column widths are in
	/// WidthUnit (weights or pixels).
	/// </summary>
	[ModelClass("Forms", "Table")]
	public class Table : ConditionallyVisibleWidget, IFormsElementContainer
	{
		private const int DEFAULT_COLUMN_WEIGHT = 100;

		private readonly UndoAwareList<TableRow> rows;
		private readonly UndoAwareList<TableColumn> columns;
		/// <summary>
		/// One list per column, holding the cell of each row.
		/// </summary>
		private readonly UndoAwareList<UndoAwareList<TableCell>> cellss;
		private readonly UndoAware<UnitEnum> _widthUnit;
		private readonly StorageTableCellList storageCells;

		public Table(IWidgetContainer container)
			: base(container)
		{
			rows = new UndoAwareList<TableRow>(this);
			columns = new UndoAwareList<TableColumn>(this);
			cellss = new UndoAwareList<UndoAwareList<TableCell>>(this);
			_widthUnit = new UndoAware<UnitEnum>(this, UnitEnum.Weight);
			storageCells = new StorageTableCellList(this);
		}

		[ModelProperty("Rows", RetentionType.Embedded)]
		public IList<TableRow> Rows => rows;

		[ModelProperty("Columns", RetentionType.Embedded)]
		public IList<TableColumn> Columns => columns;

		/// <summary>
		/// The cells as stored: each once, with its area written into its Db* fields.
		/// </summary>
		[ModelProperty("Cells", RetentionType.Embedded)]
		private IList<TableCell> StorageCells => storageCells;

		[ModelProperty("WidthUnit", RetentionType.Persistent)]
		public UnitEnum WidthUnit
		{
			get { return _widthUnit.Value; }
			set { _widthUnit.Value = value; }
		}

		public IList<UndoAwareList<TableCell>> Cellss => cellss;

		/// <summary>
		/// Every grid position in column order; a merged cell comes once per position it covers.
		/// </summary>
		public IEnumerable<TableCell> Cells => cellss.SelectMany(column => column);

		public int RowCount => rows.Count;

		public int ColumnCount => columns.Count;

		public override bool HasTabIndex => false;

		public override bool IsLayoutWidget => true;

		public TableCell this[int columnIndex, int rowIndex]
		{
			get { return cellss[columnIndex][rowIndex]; }
			set
			{
				// While the model loads, cells can arrive before the grid has grown to their place.
				while (cellss.Count <= columnIndex)
					cellss.Add(new UndoAwareList<TableCell>(this));
				var column = cellss[columnIndex];
				while (column.Count <= rowIndex)
					column.Add(null);
				column[rowIndex] = value;
			}
		}

		public TableCell this[IntVector2 location]
		{
			get { return this[location.X, location.Y]; }
			set { this[location.X, location.Y] = value; }
		}

		public TableCell FreshCell()
		{
			return new TableCell(this);
		}

		public IList<TableCell> GetColumnCells(int columnIndex)
		{
			return cellss[columnIndex].ToList();
		}

		/// <summary>
		/// Adds an empty row at the index; where the rows around it belong to one merged cell, the
		/// new row joins that cell.
		/// </summary>
		public void InsertRow(int index)
		{
			rows.Insert(index, new TableRow(this));
			foreach (var column in cellss)
				column.Insert(index, FreshCell());
			this.InsertRowRepairBrokenMergedCells(index);
		}

		/// <summary>
		/// Adds an empty column at the index; with adjustWidths the weights are shared out again so
		/// they still add up to 100.
		/// </summary>
		public void InsertColumn(int index, bool adjustWidths)
		{
			var width = columns.Count == 0 ? DEFAULT_COLUMN_WEIGHT : (int) columns.Average(c => c.Width);
			var cells = Enumerable.Range(0, RowCount).Select(_ => FreshCell()).ToList();
			InsertColumn(index, new TableColumn(this, width), cells, adjustWidths);
			// A column inserted inside a merged cell joins it, so the merge stays whole.
			if (index > 0 && index < ColumnCount - 1)
			{
				for (var rowIndex = 0; rowIndex < RowCount; rowIndex++)
				{
					if (this[index - 1, rowIndex] == this[index + 1, rowIndex])
						this[index, rowIndex] = this[index - 1, rowIndex];
				}
			}
		}

		public void InsertColumn(int index, TableColumn column, IList<TableCell> cells)
		{
			InsertColumn(index, column, cells, true);
		}

		public void InsertColumn(int index, TableColumn column, IList<TableCell> cells, bool adjustWidths)
		{
			if (!MathUtil.IsWithin(0, index, ColumnCount))
				throw new ArgumentOutOfRangeException("index");
			if (cells.Count != RowCount)
				throw new ArgumentException("cells");

			column.Container = this;
			foreach (var cell in cells)
				cell.Container = this;
			columns.Insert(index, column);
			cellss.Insert(index, new UndoAwareList<TableCell>(this, cells));
			if (adjustWidths)
				NormalizeWidths();
			foreach (var cell in cells.Distinct().Where(cell => cell.Widget != null))
				FormsElementUtil.PostInsertWidget(cell.Widget);
		}

		/// <summary>
		/// Moves the column when it is in this table already, otherwise inserts it with its cells.
		/// </summary>
		public void InsertOrMoveColumn(int index, TableColumn column, IList<TableCell> cells)
		{
			this.InsertMoveColumn(index, column, cells);
		}

		public void DeleteColumn(int columnIndex, bool adjustWidths = true)
		{
			if (ColumnCount == 1)
				throw new InvalidOperationException("Cannot delete last column");
			columns.RemoveAt(columnIndex);
			cellss.RemoveAt(columnIndex);
			if (adjustWidths)
				NormalizeWidths();
		}

		/// <summary>
		/// Grows the table to at least the given number of columns and rows.
		/// </summary>
		public void EnsureMinimumSize(int columnCount, int rowCount)
		{
			if (ColumnCount == 0 || RowCount == 0)
				MakeOneByOne();
			while (ColumnCount < columnCount)
				InsertColumn(ColumnCount, true);
			while (RowCount < rowCount)
				InsertRow(RowCount);
		}

		/// <summary>
		/// Empties the table to a single empty cell in one row and one column.
		/// </summary>
		public void MakeOneByOne()
		{
			rows.Clear();
			columns.Clear();
			cellss.Clear();
			rows.Add(new TableRow(this));
			columns.Add(new TableColumn(this, DEFAULT_COLUMN_WEIGHT));
			cellss.Add(new UndoAwareList<TableCell>(this, FreshCell()));
		}

		/// <summary>
		/// Moves the border right of the column by delta pixels, out of the cell area of
		/// cellsWidth pixels. Weights move between the column and its right neighbour, so their
		/// sum stays; a pixel width changes the column alone. No column gets narrower than 1.
		/// </summary>
		public void ChangeColumnWidth(int columnIndex, int cellsWidth, int delta)
		{
			var column = columns[columnIndex];
			if (WidthUnit == UnitEnum.Pixels)
			{
				column.Width = Math.Max(1, column.Width + delta);
				return;
			}
			if (columnIndex + 1 >= ColumnCount || cellsWidth <= 0)
				return;
			var next = columns[columnIndex + 1];
			var totalWeight = columns.Sum(c => c.Width);
			var weightDelta = (int) Math.Round((double) delta * totalWeight / cellsWidth);
			weightDelta = Math.Max(1 - column.Width, Math.Min(next.Width - 1, weightDelta));
			column.Width += weightDelta;
			next.Width -= weightDelta;
		}

		/// <summary>
		/// Scales the weights so they add up to 100; the last column takes the rounding remainder.
		/// </summary>
		private void NormalizeWidths()
		{
			if (WidthUnit != UnitEnum.Weight || ColumnCount == 0)
				return;
			var total = columns.Sum(c => c.Width);
			if (total <= 0)
				return;
			var used = 0;
			for (var i = 0; i < ColumnCount - 1; i++)
			{
				columns[i].Width = columns[i].Width * DEFAULT_COLUMN_WEIGHT / total;
				used += columns[i].Width;
			}
			columns[ColumnCount - 1].Width = DEFAULT_COLUMN_WEIGHT - used;
		}

		public void RemoveChild(IFormsElement child)
		{
			if (child is TableRow row)
				this.DeleteRow(rows.IndexOf(row));
			else if (child is TableColumn column)
				DeleteColumn(columns.IndexOf(column), true);
		}
	}
}
