// The page editor's view of a report grid, written from its callers (the widget type registry, its column and aggregate views).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports.Aggregates;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
    /// <summary>
    /// The columns side by side, each as wide as its share of the columns' weights and two lines
    /// tall (caption, data set column), with a line per aggregate below them.
    /// </summary>
    [UsedImplicitly]
    internal class BasicReportView : ReportWidgetView<BasicReport>, IFormsContainerView
    {
        private static readonly int LINE_PADDING = DpiUtil.DpiAware(3);

        /// <summary>
        /// One line of text, cut off with an ellipsis when it does not fit.
        /// </summary>
        public static readonly StringFormat TextFormat = new StringFormat(StringFormatFlags.NoWrap) { Trimming = StringTrimming.EllipsisCharacter };

        private readonly List<BasicReportColumnView> columnViews;
        private readonly List<BasicReportAggregateView> aggregateViews;

        public BasicReportView(IFormsContainerView container, BasicReport widget) : base(container, widget)
        {
            columnViews = Element.Columns.Select(column => new BasicReportColumnView(this, column)).ToList();
            aggregateViews = Element.Aggregates.Select(aggregate => new BasicReportAggregateView(this, aggregate)).ToList();
        }

        /// <summary>
        /// The height of one line of the grid (a caption, a column name, an aggregate).
        /// </summary>
        public int LineHeight { get; private set; }

        /// <summary>
        /// The width of each column, in the columns' order, as last laid out.
        /// </summary>
        public IList<int> ColumnWidths { get; private set; } = new List<int>();

        public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            LineHeight = (int)Math.Ceiling(graphics.MeasureString("X", StyleSheet.BoundObjectFont).Height) + 2 * LINE_PADDING;
            ColumnWidths = DivideWidth(maxWidth, Element.Columns.Select(column => column.Width).ToList());
            for (var i = 0; i < columnViews.Count; i++)
            {
                columnViews[i].Width = ColumnWidths[i];
                columnViews[i].Height = 2 * LineHeight;
            }
            foreach (var aggregateView in aggregateViews)
            {
                aggregateView.CalculateSize(graphics, maxWidth);
            }
            return new Size(maxWidth, 2 * LineHeight + aggregateViews.Sum(view => view.Height));
        }

        public override void SetLocation(Graphics graphics, Point location)
        {
            base.SetLocation(graphics, location);
            var x = location.X;
            foreach (var columnView in columnViews)
            {
                columnView.SetLocation(graphics, new Point(x, location.Y));
                x += columnView.Width;
            }
            var y = location.Y + 2 * LineHeight;
            foreach (var aggregateView in aggregateViews)
            {
                aggregateView.SetLocation(graphics, new Point(location.X, y));
                y += aggregateView.Height;
            }
        }

        public override void Paint(Graphics graphics)
        {
            graphics.DrawRectangle(StyleSheet.splitPaneBorderPen, Rectangle);
        }

        /// <summary>
        /// A menu item that adds a new column at index.
        /// </summary>
        public MenuItemModel AddColumnItem(string text, int index)
        {
            return new ActionMenuItemModel(text, () => Element.AddMoveColumn(index, NewColumn(index)));
        }

        private BasicReportColumn NewColumn(int index)
        {
            var column = new BasicReportColumn(Element);
            column.CaptionText.SetEnglishAndDefault("Column " + (index + 1));
            return column;
        }

        public IEnumerable<IView> GetChildren(bool onlyVisible)
        {
            return columnViews.Cast<IView>().Concat(aggregateViews.SelectMany(view => new IView[] { view }.Concat(view.GetChildren(onlyVisible))));
        }

        public IView DeleteChild(IMoveableView childView)
        {
            if (childView is BasicReportColumnView columnView && Element.Columns.Count > 1)
            {
                UndoManager.Do(Element, "delete report column", () => Element.RemoveChild(columnView.Element));
                return this;
            }
            if (childView is BasicReportAggregateView aggregateView)
            {
                UndoManager.Do(Element, "delete report aggregate", () => Element.Aggregates.Remove(aggregateView.Element));
                return this;
            }
            return null;
        }

        /// <summary>
        /// Splits width over the weights; the last column takes what the rounding leaves, so the
        /// widths add up to width. Without weights the columns get equal shares.
        /// </summary>
        private static IList<int> DivideWidth(int width, IList<int> weights)
        {
            var result = new List<int>();
            if (weights.Count == 0)
            {
                return result;
            }
            var total = weights.Sum();
            var remaining = width;
            for (var i = 0; i < weights.Count; i++)
            {
                var part = i == weights.Count - 1
                    ? remaining
                    : total == 0 ? width / weights.Count : (int)((long)width * weights[i] / total);
                result.Add(part);
                remaining -= part;
            }
            return result;
        }
    }
}
