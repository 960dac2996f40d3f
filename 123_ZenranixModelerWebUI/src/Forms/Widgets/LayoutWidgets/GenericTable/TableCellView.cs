/*
 * Draws a table cell in the form editor, holds its optional widget through a MaybeWidgetViewHelper
 * and acts as a drop target for widgets and attribute paths. Row and column indexes come from the
 * table view's cached cell areas. These indexes size the cell, position its column-resize handle
 * and place the merge buttons, whose availability comes from TableCell and TableUtil checks. Every
 * change a user starts here, whether merging, inserting or dropping, runs through the undo
 * machinery.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.ActionButtons;
using Zenranix.Modeler.FormEditorControls.Columns;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.Tasks;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using IWidget = Zenranix.Modeler.WebUI.Forms.Widgets.IWidget;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Undo;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;
#pragma warning disable 660,661 // == or GetHashCode missing

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GenericTable
{
    public class TableCellView : FormsElementView<TableCell>, IFormsContainerView, IDropZoneWithAdd, ICanGrowVertically,
                                 IConnectorTarget, IDragDropTarget, IViewWithColumns, IViewWithActionButtons
    {
        /// <summary>
        /// Minimum height per spanned row; it is multiplied by RowHeight when the contents helper
        /// is made.
        /// </summary>
        private const int MINIMUM_HEIGHT = 24;
        private const int MARGIN = 5;
        /// <summary>
        /// Undo description shared by all five merge and unmerge buttons, including Unmerge.
        /// </summary>
        private const string ACTION_DESCRIPTION = "merge cells";

        private readonly MaybeWidgetViewHelper contentsView;
        private readonly TableCell tableCell;

        public TableCellView(TableView tableView, TableCell tableCell)
            : base(tableView, tableCell)
        {
            this.tableCell = tableCell;
            var y = 0;
            // The minimum height grows with the row span: a cell covering 3 rows gets 24 * 3 = 72.
            // RowHeight reads the container view's cached cell areas, so they must already hold
            // this cell.
            contentsView = new MaybeWidgetViewHelper(this, tableCell.MaybeWidget, ref y, tableView.RenderCompact, MARGIN, MINIMUM_HEIGHT * RowHeight);
        }

        internal new TableView ContainerView
        {
            get { return (TableView) base.ContainerView; }
        }

        public override bool TabStop
        {
            // Only an empty cell is a tab stop.
            get { return Element.Widget == null; }
        }

        public TableCell TableCell
        {
            get { return tableCell; }
        }

        public override void SetLocation(Graphics graphics, Point location)
        {
            base.SetLocation(graphics, location);
            contentsView.SetLocation(graphics, location);
        }

        public Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            return contentsView.CalculateSize(graphics, maxWidth);
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new TableCellForm(tableCell);
        }

        public override void Paint(Graphics graphics)
        {
            // The header background is filled before the border is drawn, so the border stays
            // visible on top of it.
            if (TableCell.RenderMode == TableCellRenderModeType.Header) graphics.FillRectangle(StyleSheet.TableCellHeaderBackGroundBrush, Rectangle);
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

        public IFormsElementContainer ElementContainer
        {
            get { return tableCell; }
        }

        public override string ToString()
        {
            return tableCell.ToString();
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
        /// Yields one button for each operation whose check succeeds, placed at the matching edge,
        /// with Unmerge in the bottom-left corner. The checks run lazily when
        /// GetActionButtonsConfig materialises the list.
        /// </summary>
        private IEnumerable<ActionButton> GetOperationButtons()
        {
            var canMergeLeft = Element.CanMergeLeft();
            if (canMergeLeft.Successful)
            {
                yield return new ActionButton(ContentAlignment.MiddleLeft, TableViewUtil.MergeLeftIcon, "Merge left", () =>
                                                                                     UndoManager.Do(Element,
                                                                                                    ACTION_DESCRIPTION,
                                                                                                    () => Element.
                                                                                                              MergeLeft
                                                                                                              ()));
            }
            var canMergeRight = Element.CanMergeRight();
            if (canMergeRight.Successful)
            {
                yield return new ActionButton(ContentAlignment.MiddleRight, TableViewUtil.MergeRightIcon, "Merge right", () =>
                                                                                     UndoManager.Do(Element,
                                                                                                    ACTION_DESCRIPTION,
                                                                                                    () => Element.
                                                                                                              MergeRight
                                                                                                              ()));
            }
            // Up-merging is checked and performed through TableUtil directly, unlike the other
            // directions, which go through the cell's own methods.
            var canMergeUp = TableUtil.CanMergeUp(Element);
            if (canMergeUp.Successful)
            {
                yield return new ActionButton(ContentAlignment.TopCenter, TableViewUtil.MergeUpIcon, "Merge up", () =>
                                                                     UndoManager.Do(Element,
                                                                                    ACTION_DESCRIPTION,
                                                                                    () =>
                                                                                    TableUtil.MergeUp(
                                                                                        Element)));
            }

            var canMergeDown = Element.CanMergeDown();
            if (canMergeDown.Successful)
            {
                yield return new ActionButton(ContentAlignment.BottomCenter, TableViewUtil.MergeDownIcon, "Merge down", () =>
                                                                     UndoManager.Do(Element,
                                                                                    ACTION_DESCRIPTION,
                                                                                    () => Element.
                                                                                              MergeDown
                                                                                              ()));
            }
            if (Element.CanUnmerge().Successful)
            {
                yield return new ActionButton(ContentAlignment.BottomLeft, TableViewUtil.UnmergeIcon, "Unmerge", () =>
                                                                                     UndoManager.Do(Element,
                                                                                                    ACTION_DESCRIPTION,
                                                                                                    () => Element.
                                                                                                              Unmerge
                                                                                                              ()));
            }
            
        }

        /// <summary>
        /// The four index properties read the table view's cached cell area for this cell, not the
        /// TableUtil values that TableCell exposes.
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
            // The contents helper gets the same height just assigned to the cell.
            Height = preferredHeight;
            contentsView.SetPreferredHeight(Height);
        }

        public bool CanInsertElement(IMoveableView moveableElementView)
        {
            var view = moveableElementView as IFormsView;
            // Insertion needs an IFormsView, an empty cell and a widget type registered for the
            // view's element type.
            return view != null && Element.Widget == null && Plugins.PluginBase<WidgetTypeRegistry>.Instance.GetWidgetType(view.ElementType) != null;
        }

        public void InsertElement(IMoveableView elementView)
        {
            var widgetView = (IWidgetView)elementView;
            // The cast assumes the view passed CanInsertElement; the assignment runs through the
            // undo-aware drop-zone helper.
            DropZoneUtil.UndoAwareSetElement(this, widgetView, () => tableCell.Widget = widgetView.Widget);
        }

        public IEnumerable<WidgetTypeCategory> GetToolbarCategories()
        {
            return this.GetFormView().GetToolbarCategories();
        }

        public IFormsContainerView GetElementContainerView()
        {
            return this;
        }

        public List<Node> GetConnectorNodes(ref string disableReason)
        {
            // Returns null when the table has no enclosing entity, leaving no member tree to
            // offer.
            var entity = Element.Container.FindEnclosingEntity();
            if (entity == null) return null;
            var attributeTypes = ListUtil.New(typeof(BooleanAttributeType), typeof(DateTimeAttributeType), typeof(EnumerationAttributeType),
                                              typeof(HashedStringAttributeType), typeof(CurrencyAttributeType), typeof(IntegerAttributeType),
                                              typeof(LongAttributeType), typeof(FloatAttributeType), typeof(DecimalAttributeType));
            // The copy keeps the string type out of attributeTypes. As a result, top-level string
            // attributes can be chosen, while attributes reached through reference-set
            // associations are limited to the non-string list.
            var allowedAttributeTypes = new List<System.Type>(attributeTypes);
            allowedAttributeTypes.Add(typeof(StringAttributeType));
            var config = new MemberTreeConfig
            {
                IncludeAttributes = true,
                AllowedAssociationTypes = AllowedAssociationType.ReferenceSet,
                AllowedAttributeTypes = allowedAttributeTypes,
                    AssociatedConfig = new MemberTreeConfig
                    {
                        IncludeAttributes = true,
                        AllowedAttributeTypes = attributeTypes,
                    },
            };

            return ListUtil.New<Node>(entity.GetMemberTree(null, config));
        }

        public Result Accepts(object obj)
        {
            // Only attribute paths are accepted, and only into an empty cell.
            if (!(obj is AttributePath))
            {
                return Result.Failure("Table cells only accept widgets and (paths to) attributes.");
            }
            if (Element.Widget != null)
            {
                return Result.Failure("Table cell is not empty.");
            }
            return Result.Success();
        }

        public void Drop(object obj, Point location)
        {
            var attributePath = obj as AttributePath;
            if (attributePath == null) return;
            // The widget is generated inside the undo step; when the generator returns null, the
            // cell is left unchanged.
            UndoManager.Do(this, "add widget", () =>
            {
                var widget = AttributeWidgetGenerator.GenerateFor(attributePath, Element);
                if (widget != null) Element.Widget = widget;
            });
        }

        public bool AllowResizing
        {
            // Column resizing is offered only when the table's width unit is Weight.
            get { return Element.Container.WidthUnit == UnitEnum.Weight; }
        }

        public Rectangle GetColumnRectangle
        {
            get
            {
                // Spans from the header of the cell's right column to the header after it, clamped
                // to the last header. With 4 columns and right index 2, it covers headers 2 and 3;
                // with right index 3, min(3, 4) = 3, so only header 3 is covered. The height is
                // the cell's own.
                int left = ContainerView.ColumnHeaders[RightColumnIndex].Rectangle.Left;
                int top = Rectangle.Location.Y;
                int bottom = Rectangle.Bottom;
                int rightIndex = Math.Min(ContainerView.ColumnHeaders.Count - 1, RightColumnIndex + 1);
                int right = ContainerView.ColumnHeaders[rightIndex].Rectangle.Right;
                return new Rectangle(left, top, right - left, bottom - top);
            }
        }

        public IList<int> ColumnPositions
        {
            get
            {
                int x = Rectangle.Right;
                // A cell touching the last column offers no resize position; otherwise its right
                // edge is the single one.
                if (RightColumnIndex == Table.ColumnCount - 1) return new List<int>();
                return ListUtil.New(x);
            }
        }

        public int RowHeight
        {
            get { return BottomRowIndex - TopRowIndex + 1; }
        }

        public int ColumnWidth
        {
            get
            {
                return RightColumnIndex - LeftColumnIndex + 1;
            }
        }

        public void SetColumnPosition(int index, int position)
        {
            // The index is relative to the cell's right column: with right column 2, index 0 moves
            // column position 2, the boundary at the cell's right edge.
            ContainerView.SetColumnPosition(index + RightColumnIndex, position);
        }

        /// <summary>
        /// Both explicit interface members only forward to the base view's size.
        /// </summary>
        int IFormsView.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }
        int IFormsView.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }
    }
}
