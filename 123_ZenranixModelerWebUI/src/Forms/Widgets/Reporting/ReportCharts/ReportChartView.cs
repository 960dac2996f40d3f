// The page editor's view of a report chart, written from its caller (the widget type registry).
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportCharts
{
    /// <summary>
    /// A frame in the chart's aspect ratio, as wide as its place, naming the kind of chart and its
    /// data set.
    /// </summary>
    [UsedImplicitly]
    internal class ReportChartView : ReportWidgetView<ReportChart>
    {
        public ReportChartView(IFormsContainerView container, ReportChart widget) : base(container, widget)
        {
        }

        public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            return new Size(maxWidth, (int)(maxWidth * HeightPerWidth(Element.AspectRatio)));
        }

        public override void Paint(Graphics graphics)
        {
            graphics.DrawRectangle(StyleSheet.splitPaneBorderPen, Rectangle);
            var text = Element.Type + " chart (" + (Element.DataSetId == null ? "no data set" : Element.DataSetId.ToString()) + ")";
            var size = graphics.MeasureString(text, StyleSheet.normalFont);
            var location = new PointF(Rectangle.Left + (Rectangle.Width - size.Width) / 2, Rectangle.Top + (Rectangle.Height - size.Height) / 2);
            graphics.DrawString(text, StyleSheet.normalFont, StyleSheet.normalTextBrush, location);
        }

        private static double HeightPerWidth(AspectRatio aspectRatio)
        {
            switch (aspectRatio)
            {
                case AspectRatio.SixteenToNine: return 9.0 / 16;
                case AspectRatio.ThreeToTwo: return 2.0 / 3;
                case AspectRatio.FourToThree: return 3.0 / 4;
                case AspectRatio.OneToOne: return 1.0;
                case AspectRatio.ThreeToFour: return 4.0 / 3;
                case AspectRatio.TwoToThree: return 3.0 / 2;
                default: return 16.0 / 9;
            }
        }
    }
}
