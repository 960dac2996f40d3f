/*
 * Draws the header bar above one table column in the editor and lets that column be moved left or
 * right, copied, deleted, or dropped onto another column header. The column's cells are captured
 * when the view is built and passed along when the column is inserted. They are de-duplicated with
 * Distinct before they are scanned or copied. The column index is looked up with IndexOf each time
 * it is needed rather than stored, so it stays correct after moves. Moves run through UndoManager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Tasks;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
    public sealed class TableColumnView : MoveableView<TableColumn>, IDeterminesHeight, IDropZone, IMoveLeftRight
    {
        private readonly IList<TableCell> cells;
        internal static readonly StringFormat WIDTH_STRING_FORMAT = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        
        public TableColumnView(TableView tableView, int columnIndex) : base(tableView, tableView.Element.Columns[columnIndex])
        {
            // The cells are captured once here and are not refreshed if the table changes later.
            cells = tableView.Element.GetColumnCells(columnIndex);
        }

        /// <summary>
        /// Used by GetCopy to pair a copied column with its copied cells.
        /// </summary>
        private TableColumnView(TableView tableView, TableColumn tableColumn, IList<TableCell> cells) : base(tableView, tableColumn)
        {
            this.cells = cells;
        }

        public int ColumnIndex
        {
            get { return ContainerView.Element.Columns.IndexOf(Element); }
        }

        public int LeftColumnIndex
        {
            get { return ColumnIndex; }
        }
        
        public int RightColumnIndex
        {
            get { return ColumnIndex; }
        }
        
        public override bool CanBeDeleted()
        {
            // At least one column must always remain.
            return Table.ColumnCount > 1;
        }

        public Table Table
        {
            get { return ContainerView.Element; }
        }

        private TableView ContainerView
        {
            get { return (TableView) base.ContainerView; }
        }

        public Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            // Fills the width it is given, with a fixed bar height.
            return new Size(maxWidth, TableViewUtil.COLUMN_BAR_HEIGHT);
        }

        public override void Paint(Graphics graphics)
        {
            graphics.FillRectangle(PageEditorColors.TableRowColumnHeaderBrush, Rectangle);
            graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
            // The label text is built from the column's width together with the table's width
            // unit.
            var style = ColumnContainerUtil.GetWidthStyle(Element.Width, Table.WidthUnit);
            graphics.DrawString(style, StyleSheet.WidthFont, Brushes.DimGray, Rectangle, WIDTH_STRING_FORMAT);
        }

        public override IElementType ElementType
        {
            get { return new CSharpElementType(typeof(TableColumnView)); }
        }

        public override IEnumerable<Widget> GetContainedWidgets()
        {
            return cells.Distinct().SelectMany(c => c.GetAllStorageObjects<Widget>());
        }

        public override string GetCustomDescription(DescriptionType descriptionType)
        {
            return "Table column";
        }

        public bool CanInsertElement(IMoveableView view)
        {
            // Accepts only column headers whose table has the same number of rows as this one.
            var columnView = view as TableColumnView;
            return columnView != null && columnView.Table.RowCount == Table.RowCount;
        }

        public void InsertElement(IMoveableView view)
        {
            var columnView = (TableColumnView)view;
            // A column from the toolbox goes after this one, and a moved column takes this one's
            // place. For example, dropping on column 2 puts a moved column at index 2 and a
            // toolbox column at index 3.
            var insertIndex = columnView.Origin == ViewOrigin.Toolbox ? ColumnIndex + 1 : ColumnIndex;
            DropZoneUtil.InsertElement(columnView, Table, () => Table.InsertOrMoveColumn(insertIndex, columnView.Element, columnView.cells));
        }

        public override IMoveableView GetCopy()
        {
            // Each distinct original cell is copied exactly once, so every repeated entry in the
            // list maps to the same copy and the copied list keeps the same sharing of cells as
            // the original.
            var oriNewCellDic = cells.Distinct().ToDictionary(o => o, o => Replicator.MakeCopy(o, o.Container));

            return new TableColumnView(ContainerView, Replicator.MakeCopy(Element, Element.Container), cells.Select(cell => oriNewCellDic[cell]).ToList());
        }

        public bool CanMoveLeft()
        {
            return ColumnIndex > 0;
        }

        public void MoveLeft()
        {
            // ColumnIndex is read when the action runs, so it uses the column's position at that
            // moment.
            UndoManager.Do(this, "move column", () => Table.MoveColumn(ColumnIndex, ColumnIndex-1));
        }

        public bool CanMoveRight()
        {
            return ColumnIndex < Table.ColumnCount - 1;
        }

        public void MoveRight()
        {
            UndoManager.Do(this, "move column", () => Table.MoveColumn(ColumnIndex, ColumnIndex + 1));
        }
    }
}
