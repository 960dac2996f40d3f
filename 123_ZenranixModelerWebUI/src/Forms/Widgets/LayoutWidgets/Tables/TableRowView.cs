using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
	/// <summary>
	/// Header bar left of a table row: the row can be copied, moved, deleted, dropped on another
	/// row of its table, and given a visibility condition.
	/// </summary>
	public sealed class TableRowView : MoveableView<TableRow>, IDeterminesHeight, IDropZone, IMoveUpDown
	{
		private readonly IList<TableCell> cells;

		public TableRowView(TableView tableView, int rowIndex) : base(tableView, tableView.Element.Rows[rowIndex])
		{
			// The cells are captured when the view is made, for a copy of the row.
			cells = tableView.Element.GetRowCells(rowIndex).ToList();
		}

		private TableRowView(TableView tableView, TableRow tableRow, IList<TableCell> cells) : base(tableView, tableRow)
		{
			this.cells = cells;
		}

		public int RowIndex
		{
			// Looked up every time, so it follows the row after moves or inserts.
			get { return Table.Rows.IndexOf(Element); }
		}

		public int TopRowIndex
		{
			get { return RowIndex; }
		}

		public int BottomRowIndex
		{
			get { return RowIndex; }
		}

		public Table Table
		{
			get { return ContainerView.Element; }
		}

		private TableView ContainerView
		{
			get { return (TableView) base.ContainerView; }
		}

		public override bool CanBeDeleted()
		{
			return TableViewUtil.CanRowBeDeleted(this);
		}

		public Size CalculateSizeInner(Graphics graphics, int maxWidth)
		{
			// The table sets the row header's width and height while it lays out its rows.
			return new Size(Width, Height);
		}

		public override void Paint(Graphics graphics)
		{
			graphics.FillRectangle(Brushes.WhiteSmoke, Rectangle);
			graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
		}

		public void EditCondition()
		{
			ConditionalVisibilitySettingsHelper.EditSettingOf(Element);
		}

		public override IElementType ElementType
		{
			get { return new CSharpElementType(typeof(TableRowView)); }
		}

		public override IEnumerable<Widget> GetContainedWidgets()
		{
			return cells.Distinct().SelectMany(c => c.GetAllStorageObjects<Widget>());
		}

		public override string GetCustomDescription(DescriptionType descriptionType)
		{
			return "Table row";
		}

		public bool CanInsertElement(IMoveableView view)
		{
			return TableViewUtil.CanInsertElement(this, view);
		}

		public void InsertElement(IMoveableView view)
		{
			var rowView = (TableRowView) view;
			// A copied row goes below the target; a row moved within the table takes the
			// target's place.
			var insertIndex = rowView.Origin == ViewOrigin.Copy ? RowIndex + 1 : RowIndex;
			UndoManager.Do(Table, "move row", () => Table.InsertMoveRow(insertIndex, rowView.Element, rowView.cells));
		}

		public override IMoveableView GetCopy()
		{
			// A merged cell repeated in the row is copied once and repeated in the copy alike.
			var copies = cells.Distinct().ToDictionary(o => o, o => Replicator.MakeCopy(o, o.Container));
			return new TableRowView(ContainerView, Replicator.MakeCopy(Element, Element.Container), cells.Select(cell => copies[cell]).ToList());
		}

		public bool CanMoveUp()
		{
			return RowIndex > 0;
		}

		public void MoveUp()
		{
			UndoManager.Do(Table, "move row", () => Table.MoveRow(RowIndex, RowIndex - 1));
		}

		public bool CanMoveDown()
		{
			return RowIndex < Table.RowCount - 1;
		}

		public void MoveDown()
		{
			UndoManager.Do(Table, "move row", () => Table.MoveRow(RowIndex, RowIndex + 1));
		}
	}
}
