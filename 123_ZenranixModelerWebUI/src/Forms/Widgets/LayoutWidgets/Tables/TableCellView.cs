/*
 * Draws one cell of a table in the form editor and acts as the container, drop target and
 * column-resize handle for the widgets placed in it. A WidgetContainerViewHelper built in the
 * constructor holds the cell's widgets and does their placement, sizing, child listing and
 * removal, so those calls here mostly forward to it. The cell's grid position is read from the
 * owning TableView's CachedCellAreas, keyed by this cell. Merge and unmerge buttons appear only
 * when the cell model reports that the operation can succeed, and each one runs inside
 * UndoManager.Do so it can be undone.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.ActionButtons;
using Zenranix.Modeler.FormEditorControls.Columns;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.Tasks;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable;
using Zenranix.Modeler.Undo;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables
{
    public class TableCellView : FormsElementView<TableCell>, IFormsContainerView, IDropZoneWithAdd, ICanGrowVertically, IConnectorTarget, IViewWithColumns, IViewWithActionButtons
    {
        /// <summary>
        /// Passed to the widget helper together with MARGIN; both are scaled by DpiAware so they
        /// keep their size on high-DPI screens.
        /// </summary>
        private static readonly int EMPTY_HEIGHT = DpiUtil.DpiAware(24);

        private readonly WidgetContainerViewHelper contentsView;
        private static readonly int MARGIN = DpiUtil.DpiAware(5);
        private static readonly Brush headerBackgroundBrush = new SolidBrush(Color.Beige);
        private const string ACTION_DESCRIPTION = "merge cells";
        
        public TableCellView(TableView tableView, TableCell tableCell) : base(tableView, tableCell)
        {
            // The helper takes the selected index by ref, but this local starts at 0 and is not
            // kept, so any value the helper writes back is dropped.
            var selectedWidgetIndex = 0;
            contentsView = new WidgetContainerViewHelper(this, Element, Element.Widgets, ref selectedWidgetIndex, tableView.RenderCompact, EMPTY_HEIGHT, MARGIN, true);
        }

        internal TableView ContainerView
        {
            get { return (TableView) base.ContainerView; }
        }

        /// <summary>
        /// The cell itself takes tab focus only while it holds no widgets.
        /// </summary>
        public override bool TabStop
        {
            get { return !Element.Widgets.Any(); }
        }

        public TableCell TableCell
        {
            get { return Element; }
        }

        public override void SetLocation(Graphics graphics, Point location)
        {
            // The base view is placed first, and then the helper gets the same point so the
            // widgets are laid out from the cell's own origin.
            base.SetLocation(graphics, location);
            contentsView.SetLocation(graphics, location);
        }

        public Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            return contentsView.CalculateSizeAndReturnIt(graphics, maxWidth);
        }

        public override void Paint(Graphics graphics)
        {
            // Header cells are filled before the border is drawn, so the border stays visible on
            // top of the fill.
            if (TableCell.IsHeader)
            {
                graphics.FillRectangle(headerBackgroundBrush, Rectangle);
            }
            graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
        }

        public IEnumerable<IView> GetChildren(bool onlyVisible)
        {
            return contentsView.GetChildren();
        }

        public IView DeleteChild(IMoveableView childView)
        {
            return contentsView.RemoveChild(childView);
        }

        public override string ToString()
        {
            return Element.ToString();
        }

        public ActionButtonsConfig GetActionButtonsConfig()
        {
            return new ActionButtonsConfig
            {
                InsideRectangle = false,
                DrawTexts = false,
                Buttons = GetOperationButtons().ToList()
            };
        }

        /// <summary>
        /// Lazily yields one button per merge direction the model allows, checked in the order
        /// left, right, up, down, unmerge, each placed at the matching edge or corner. All of them
        /// share ACTION_DESCRIPTION as their undo label. GetActionButtonsConfig calls ToList on the
        /// result, so the checks run once for each config.
        /// </summary>
        private IEnumerable<ActionButton> GetOperationButtons()
        {
            if (Element.CanMergeLeft().Successful)
            {
                yield return new ActionButton(ContentAlignment.MiddleLeft, TableViewUtil.MergeLeftIcon, "Merge left", () =>
                UndoManager.Do(Element, ACTION_DESCRIPTION, () => Element.MergeLeft()));
            }

            if (Element.CanMergeRight().Successful)
            {
                yield return new ActionButton(ContentAlignment.MiddleRight, TableViewUtil.MergeRightIcon, "Merge right", () =>
                UndoManager.Do(Element, ACTION_DESCRIPTION, () => Element.MergeRight()));
            }

            if (Element.CanMergeUp().Successful)
            {
                yield return new ActionButton(ContentAlignment.TopCenter, TableViewUtil.MergeUpIcon, "Merge up", () =>
                UndoManager.Do(Element, ACTION_DESCRIPTION, () => Element.MergeUp()));
            }

            if (Element.CanMergeDown().Successful)
            {
                yield return new ActionButton(ContentAlignment.BottomCenter, TableViewUtil.MergeDownIcon, "Merge down", () =>
                UndoManager.Do(Element, ACTION_DESCRIPTION, () => Element.MergeDown()));
            }

            if (Element.CanUnmerge().Successful)
            {
                yield return new ActionButton(ContentAlignment.BottomLeft, TableViewUtil.UnmergeIcon, "Unmerge", () =>
                UndoManager.Do(Element, ACTION_DESCRIPTION, () => Element.Unmerge()));
            }
        }

        /// <summary>
        /// The four index properties come from the table view's cached cell areas, so they reflect
        /// the layout as it was when that cache was last built.
        /// </summary>
        public int LeftColumnIndex
        {
            get { return ContainerView.CachedCellAreas[Element].Left; }
        }

        public int RightColumnIndex
        {
            get { return ContainerView.CachedCellAreas[Element].Right; }
        }

        public int TopRowIndex
        {
            get { return ContainerView.CachedCellAreas[Element].Top; }
        }

        public int BottomRowIndex
        {
            get { return ContainerView.CachedCellAreas[Element].Bottom; }
        }

        public Table Table
        {
            get { return Element.Container; }
        }

        public void SetPreferredHeight(int preferredHeight)
        {
            // The cell's height is set first, and then the helper gets the same value so its
            // contents can fill the whole cell.
            Height = preferredHeight;
            contentsView.SetPreferredHeight(Height);
        }
        public bool CanInsertElement(IMoveableView view)
        {
            return view is IWidgetView;
        }

        public void InsertElement(IMoveableView view)
        {
            // The cast assumes CanInsertElement has already accepted the view, which allows only
            // widget views.
            var widgetView = (IWidgetView)view;
            DropZoneUtil.InsertElement(widgetView, this, () => ElementUtil.AddChild(Element, Element.Widgets, widgetView.Widget, true));
        }

        public IFormsContainerView GetElementContainerView()
        {
            return this;
        }

        public List<Node> GetConnectorNodes(ref string disableReason)
        {
            // The nodes are built from the whole table (the cell's container), not from this cell
            // alone.
            return MemberWidgetGenerator.GetNodesForGeneration(Element.Container);
        }

        public Result Accepts(object obj)
        {
            return MemberWidgetGenerator.AcceptsForGeneration(obj) ? Result.Success() : Result.Failure("Table cells only accept widgets and (paths to) attributes.");
        }

        public void Drop(object obj, Point location)
        {
            // The dropped object is turned into a widget for this cell, given a view from the
            // registry and inserted, all as one undoable "add widget" step.
            UndoManager.Do(this, "add widget", () => ((IDropZone)this).InsertElement(PlatformWidgetRegistry.CreateView(MemberWidgetGenerator.GenerateFrom(obj, Element), this), true));
        }

        public bool AllowResizing
        {
            // Columns can be resized only when the table measures its widths as weights.
            get { return Element.Container.WidthUnit == UnitEnum.Weight; }
        }

        public Rectangle GetColumnRectangle
        {
            // Covers the cell's last column and the column to its right, and runs vertically from
            // the cell's top to its bottom. For example, with 4 columns and a cell whose
            // RightColumnIndex is 1, it spans from the left edge of header 1 to the right edge of
            // header 2. When the cell ends at column 3, Math.Min keeps endIndex at 3, so only that
            // last column is covered.
            get
            {
                var left = ContainerView.ColumnHeaders[RightColumnIndex].Rectangle.Left;
                var top = Rectangle.Location.Y;
                var bottom = Rectangle.Bottom;
                var endIndex = Math.Min(ContainerView.ColumnHeaders.Count - 1, (RightColumnIndex + 1));
                var right = ContainerView.ColumnHeaders[endIndex].Rectangle.Right;
                return new Rectangle(left, top, right - left, bottom - top);
            }
        }

        public IList<int> ColumnPositions
        {
            // Returns a single draggable boundary at the cell's right edge, or no boundary when
            // the cell ends at the table's last column.
            get
            {
                var right = Rectangle.Right;
                if (RightColumnIndex == Table.ColumnCount - 1)
                {
                    return new List<int>();
                }
                else
                {
                    return ListUtil.New(right);
                }
            }
        }

        /// <summary>
        /// RowHeight and ColumnWidth count rows and columns, not pixels; a cell covering rows 2 to
        /// 3 gives 2.
        /// </summary>
        public int RowHeight
        {
            get { return BottomRowIndex - TopRowIndex + 1; }
        }

        public int ColumnWidth
        {
            get { return RightColumnIndex - LeftColumnIndex + 1; }
        }

        public void SetColumnPosition(int index, int position)
        {
            // The index is offset by RightColumnIndex, so index 0, the only one ColumnPositions
            // offers, moves the boundary after the cell's last column.
            ContainerView.SetColumnPosition(index + RightColumnIndex, position);
        }
    }
}
