/*
 * Draws and controls the header strip of one column in a generic table in the form editor. It
 * paints a grey gradient bar labelled with the column's width and reports a fixed 12-pixel height.
 * It lets the column be dropped onto another column, copied, or shifted one place left or right.
 * The view keeps the column's cell list from the table's per-column cell lists. Moves run through
 * UndoManager.Do or DropZoneUtil.UndoAwareSetElement so they can be undone.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
    public sealed class TableColumnView : MoveableView<TableColumn>, IDeterminesHeight, IFormsView, IDropZone, ICopyable, IMoveLeftRight
    {
        /// <summary>
        /// The column's cells. The same cell instance may appear more than once, so the readers
        /// below call Distinct before walking it.
        /// </summary>
        private readonly IList<TableCell> cells;

        internal static readonly Font WIDTH_FONT = new Font("Verdana", 6);
        internal static readonly StringFormat WIDTH_STRING_FORMAT = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };

        /// <summary>
        /// Used by GetCopy to attach a copied column and copied cells without reading them from the
        /// table.
        /// </summary>
        private TableColumnView(TableView tableView, TableColumn tableColumn, IList<TableCell> cells)
            : base(tableView, tableColumn)
        {
            this.cells = cells;
        }

        public TableColumnView(TableView tableView, int columnIndex) : base(tableView, tableView.Element.Columns[columnIndex])
        {
            cells = tableView.Element.Cellss[columnIndex];
        }

        /// <summary>
        /// Searched in the table's column list on every read, so it stays correct after MoveColumn
        /// reorders the columns.
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return ContainerView.Element.Columns.IndexOf(Element);

            }
        }

        /// <summary>
        /// A column view covers exactly one column, so its left and right indices are both
        /// ColumnIndex.
        /// </summary>
        public int LeftColumnIndex
        {
            get { return ColumnIndex; }
        }

        public int RightColumnIndex
        {
            get { return ColumnIndex; }
        }

        /// <summary>
        /// The last remaining column of a table cannot be deleted.
        /// </summary>
        public override bool CanBeDeleted()
        {
            return Table.ColumnCount > 1;
        }

        public Table Table
        {
            get { return ContainerView.Element; }
        }

        private TableView ContainerView
        {
            get { return (TableView)base.ContainerView; }
        }

        /// <summary>
        /// Ignores the graphics and always fills the offered width at a fixed height of 12.
        /// </summary>
        public Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            return new Size(maxWidth, 12);
        }

        public override void Paint(Graphics graphics)
        {
            GraphicsUtil.FillRectangleGradient(graphics, Rectangle, Color.White, Color.FromArgb(224, 224, 224), LinearGradientMode.Vertical);
            graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);

            var widthString = ColumnContainerUtil.GetWidthStyle(Element.Width, Table.WidthUnit);
            graphics.DrawString(
                widthString,
                WIDTH_FONT,
                Brushes.DimGray,
                Rectangle,
                WIDTH_STRING_FORMAT);
        }

        public override IElementType ElementType
        {
            get { return new CSharpElementType(typeof (TableColumnView)); }
        }

        public override IEnumerable<Widget> GetContainedWidgets()
        {
            // Distinct stops a cell listed twice from yielding its widgets twice.
            return cells.Distinct().SelectMany(c => c.GetAllStorageObjects<Widget>());
        }

        public override string GetDescription(bool includeName, bool lower, bool includeContainer)
        {
            return StringUtil.DeCamelCase("TableColumn", lower);
        }

        public bool CanInsertElement(object moveableElementView)
        {
            var moveableTableColumn = moveableElementView as TableColumnView;

            // Only columns of this same table may be dropped here.
            return moveableTableColumn != null && Table == moveableTableColumn.Table;
        }

        public void InsertElement(object elementView)
        {
            // The cast relies on CanInsertElement having accepted this view.
            var view = (TableColumnView)elementView;

            DropZoneUtil.UndoAwareSetElement(
                Table,
                view,
                () => TableUtil.InsertMoveColumn(Table, ColumnIndex, view.Element, view.cells));
        }

        /// <summary>
        /// Each distinct cell is copied once, then the original order is rebuilt from the map. For
        /// example, cells [A, A, B] give the map {A→A', B→B'} and the list [A', A', B'].
        /// </summary>
        public override IMoveableView GetCopy()
        {
            // Map from orginal cell instances to copied cell instances
            var oriNewCellDic = cells.Distinct().ToDictionary(o => o, o => Replicator.MakeCopy(o, o.Container));
            // Ensure we respect the original cell order
            return new TableColumnView(ContainerView, Replicator.MakeCopy(Element, Element.Container), cells.Select(cell => oriNewCellDic[cell]).ToList());
        }

        ICopyable ICopyable.GetCopy()
        {
            return GetCopy();
        }

        /// <summary>
        /// The first column, index 0, has nothing to its left.
        /// </summary>
        public bool CanMoveLeft()
        {
            return ColumnIndex > 0;
        }

        public void MoveLeft()
        {
            // ColumnIndex is read inside the lambda, so it is evaluated when UndoManager runs the
            // action.
            UndoManager.Do(this, "move column", () => this.Table.MoveColumn(ColumnIndex, ColumnIndex - 1));
        }

        public bool CanMoveRight()
        {
            // With three columns the indices are 0 to 2, so only indices 0 and 1 can move right.
            return ColumnIndex < Table.ColumnCount - 1;
        }

        public void MoveRight()
        {
            UndoManager.Do(this, "move column", () => this.Table.MoveColumn(ColumnIndex, ColumnIndex + 1));
        }

        /// <summary>
        /// The explicit interface members forward to the base Width and Height.
        /// </summary>
        int IFormsView.Width
        {
            get { return Width; }
            set { Width = value; }
        }

        int IFormsView.Height
        {
            get { return Height; }
            set { Height = value; }
        }
    }
}
