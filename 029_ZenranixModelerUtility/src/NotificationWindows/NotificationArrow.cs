/*
 * Computes where a notification window sits below a tool strip item and the geometry of the small
 * arrow drawn in the window's top band. The base constructor turns the item's bounds into screen
 * coordinates. The two derived constructors then fill ArrowPoints and ArrowLines, placing the
 * arrow near the window's left or right edge. NotificationWindow reads these values to position
 * itself and to paint the arrow. All sizes pass through DpiUtil.DpiAware so they scale with
 * display settings.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility.NotificationWindows
{
    public class NotificationArrow
    {
        public Line[] ArrowLines { get; internal set; }
        public Point[] ArrowPoints { get; internal set; }
        public Point NotificationLocation { get; internal set; }
        public Point ScreenLocation { get; internal set; }

        public NotificationArrow(ToolStripItem pointedItem, int arrowSizeUnit, int horizontalOffset)
        {
            // Screen point of the item's bottom-left corner, moved right by horizontalOffset;
            // PointToScreen is needed because Bounds is relative to the owning tool strip.
            NotificationLocation = new Point(pointedItem.Owner.PointToScreen(pointedItem.Bounds.Location).X + horizontalOffset,
                pointedItem.Owner.PointToScreen(pointedItem.Bounds.Location).Y + pointedItem.Height);
            // Window origin sits one scaled pixel left of that point and arrowSizeUnit above it,
            // so the arrow band overlaps the item and the window body starts at the item's bottom
            // edge.
            ScreenLocation =
                new Point(NotificationLocation.X - DpiUtil.DpiAware(1), NotificationLocation.Y - arrowSizeUnit);
        }

        /// <summary>
        /// Only valid after a derived constructor has set ArrowPoints; returns the x of the first
        /// point, which is arrowOffset plus the scaled 10, not arrowOffset itself.
        /// </summary>
        public int ArrowOffset
        {
            get { return ArrowPoints[0].X; }
        }

        /// <summary>
        /// Reads the y of the seventh point, which is the scaled 7 in both derived classes.
        /// </summary>
        public int CalculatedHeight
        {
            get { return ArrowPoints[6].Y; }
        }
    }

    public class TopLeftNotificationArrow : NotificationArrow
    {
        public TopLeftNotificationArrow(ToolStripItem pointedItem, int arrowSizeUnit, int horizontalOffset)
            : base(pointedItem, arrowSizeUnit, horizontalOffset)
        {
            // The arrow's left reference sits a fixed scaled 17 from the window's left edge.
            int arrowOffset = DpiUtil.DpiAware(17);

            ArrowPoints = new[]
            {
                new Point(arrowOffset + DpiUtil.DpiAware(10), arrowSizeUnit), // top big part of it
                new Point(arrowOffset + arrowSizeUnit, 0), // start of first line
                new Point(arrowOffset, 0), // end of first line
                new Point(arrowOffset, arrowSizeUnit), // bottom big part of it
                new Point(arrowOffset + DpiUtil.DpiAware(4), arrowSizeUnit), // step in 1
                new Point(arrowOffset + DpiUtil.DpiAware(4), DpiUtil.DpiAware(7)), // step up 1
                new Point(arrowOffset + DpiUtil.DpiAware(6), DpiUtil.DpiAware(7)), // step to 2
                new Point(arrowOffset + DpiUtil.DpiAware(6), arrowSizeUnit), // step down 2
            };

            // Two border strokes forming a peak: up from (off+11, 11) to (off+16, 6), then down to
            // (off+21, 11); at a scale where DpiAware returns its input and off is 17, the peak is
            // at x 33.
            ArrowLines = new[]
            {
                new Line(arrowOffset + DpiUtil.DpiAware(11), DpiUtil.DpiAware(11), arrowOffset + DpiUtil.DpiAware(16),
                    DpiUtil.DpiAware(6)),
                new Line(arrowOffset + DpiUtil.DpiAware(16), DpiUtil.DpiAware(6), arrowOffset + DpiUtil.DpiAware(21),
                    DpiUtil.DpiAware(11))
            };
        }
    }

    public class TopRightNotificationArrow : NotificationArrow
    {
        public TopRightNotificationArrow(ToolStripItem pointedItem, int arrowSizeUnit, int windowWidth, int horizontalOffset) : base(pointedItem, arrowSizeUnit, horizontalOffset) {
            // Measured from the right edge instead: with windowWidth 350 at unit scale,
            // arrowOffset is 350 - 17 - 21 = 312, so the peak lands at x 328 and the strokes end
            // at 333, 17 pixels from the right.
            int arrowOffset = windowWidth - DpiUtil.DpiAware(17) - DpiUtil.DpiAware(21);

            ArrowPoints = new[]
            {
                new Point(arrowOffset + DpiUtil.DpiAware(10), arrowSizeUnit), // top big part of it
                new Point(arrowOffset + arrowSizeUnit, 0), // start of first line
                new Point(arrowOffset, 0), // end of first line
                new Point(arrowOffset, arrowSizeUnit), // bottom big part of it
                new Point(arrowOffset + DpiUtil.DpiAware(4), arrowSizeUnit), // step in 1
                new Point(arrowOffset + DpiUtil.DpiAware(4), DpiUtil.DpiAware(7)), // step up 1
                new Point(arrowOffset + DpiUtil.DpiAware(6), DpiUtil.DpiAware(7)), // step to 2
                new Point(arrowOffset + DpiUtil.DpiAware(6), arrowSizeUnit), // step down 2
            };

            ArrowLines = new[]
            {
                new Line(arrowOffset + DpiUtil.DpiAware(11), DpiUtil.DpiAware(11), arrowOffset + DpiUtil.DpiAware(16),
                    DpiUtil.DpiAware(6)),
                new Line(arrowOffset + DpiUtil.DpiAware(16), DpiUtil.DpiAware(6), arrowOffset + DpiUtil.DpiAware(21),
                    DpiUtil.DpiAware(11))
            };
        }
    }
}
