/*
 * Designer view for a report pane: a 20-pixel header strip, then a parameter area and a report
 * area stacked below it. Each area is a MaybeWidgetViewHelper that lays out its optional child
 * widget. Sizes must be computed before locations, because the report area's position depends on
 * the parameter area's rectangle. Painting draws borders and a hint text in any area whose widget
 * is missing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportPanes
{
    public class ReportPaneView : WidgetView<ReportPane>, IFormsContainerView
    {
        public ReportPaneView(IFormsContainerView container, ReportPane widget)
            : base(container, widget)
        {
            // The same index is passed by reference to both helpers in turn, so each helper
            // receives it as the previous one left it.
            int index = 0;
            parameterView = new MaybeWidgetViewHelper(this, Element.MaybeParameterWidget, ref index, RenderCompact, StyleSheet.dropZonePadding, MINIMAL_TOP_HEIGHT, default(Color), false, false);
            reportView = new MaybeWidgetViewHelper(this, Element.MaybeReportWidget, ref index, RenderCompact, StyleSheet.dropZonePadding, MINIMAL_BOTTOM_HEIGHT, default(Color), false, false);
        }

        const int MINIMAL_TOP_HEIGHT = 60;
        const int MINIMAL_BOTTOM_HEIGHT = 200;

        static readonly Image reportPaneIcon = Resources.report;

        const int HEADER_HEIGHT = 20;

        /// <summary>
        /// Fills a header-height band, borders it and draws the icon 2 pixels in from the top-left
        /// corner.
        /// </summary>
        private static void DrawHeader(Graphics graphics, int width, int y, int x)
        {
            var bounds = new Rectangle(x, y, width, HEADER_HEIGHT);
            graphics.FillRectangle(StyleSheet.BoundObjectBackGroundBrush, bounds);
            graphics.DrawRectangle(StyleSheet.splitPaneBorderPen, bounds);
            graphics.DrawImage(reportPaneIcon, bounds.Location + new Size(2, 2));
        }

        readonly MaybeWidgetViewHelper parameterView;
        readonly MaybeWidgetViewHelper reportView;

        public override void SetLocation(Graphics graphics, Point location)
        {
            base.SetLocation(graphics, location);

            // The parameter area starts just below the header, and the report area starts at the
            // parameter area's bottom. Example: location Y 100 puts parameters at 120; with a
            // 60-high parameter area, the report starts at 180.
            parameterView.SetLocation(graphics, new Point(location.X, location.Y + HEADER_HEIGHT));
            reportView.SetLocation(graphics, new Point(location.X, parameterView.Rectangle.Bottom));
        }

        public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            parameterView.CalculateSize(graphics, maxWidth);
            reportView.CalculateSize(graphics, maxWidth);

            // Takes the full maxWidth. The height is the header plus both areas, for example 20 +
            // 60 + 200 = 280.
            return new Size(maxWidth, HEADER_HEIGHT + parameterView.Height + reportView.Height);
        }

        /// <summary>
        /// Centres text by subtracting half its measured size from the rectangle's midpoint.
        /// Example: a 0–200 wide rectangle and 80-wide text gives x = 100 - 40 = 60.
        /// </summary>
        void CenterString(Graphics g, Rectangle rect, string text, Font font)
        {
            var cx = (rect.Right + rect.Left) / 2;
            var cy = (rect.Top + rect.Bottom) / 2;

            var size = g.MeasureString(text, StyleSheet.normalFont);
            var point = new Point(cx - (int)(size.Width / 2), cy - (int)(size.Height / 2));

            g.DrawString(text, font, StyleSheet.normalTextBrush, point);
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new ReportPaneForm(this);
        }

        public override void Paint(Graphics graphics)
        {
            DrawHeader(graphics, Rectangle.Width, Rectangle.Y, Rectangle.X);

            graphics.DrawRectangle(StyleSheet.splitPaneBorderPen, parameterView.Rectangle);
            graphics.DrawRectangle(StyleSheet.splitPaneBorderPen, reportView.Rectangle);

            // Hint texts are shown only for areas that have no widget yet.
            if (Element.ParameterWidget == null)
            {
                CenterString(graphics, parameterView.Rectangle, "Draw a table with parameter widgets here.", StyleSheet.normalFont);
            }
            if (Element.ReportWidget == null)
            {
                CenterString(graphics, reportView.Rectangle, "Draw a table with reports here.", StyleSheet.normalFont);
            }
        }

        public IEnumerable<IView> GetChildren(bool onlyVisible)
        {
            // Parameter children come first, then report children.
            return parameterView.GetChildren().Concat(reportView.GetChildren());
        }

        /// <summary>
        /// Removes the child through whichever helper holds it. A view held by neither helper
        /// throws InvalidOperationException.
        /// </summary>
        public IView DeleteChild(IMoveableView childView)
        {
            if (parameterView.GetChildren().Contains(childView))
                return parameterView.RemoveChild(childView);
            if (reportView.GetChildren().Contains(childView))
                return reportView.RemoveChild(childView);

            throw new InvalidOperationException();
        }
    }
}
