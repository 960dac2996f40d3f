/*
 * Clamps a desired popup location so that the popup content, including its origin offset, stays
 * within a screen's working area.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.Controls.Popups
{
    public static class PopupPositioner
    {
        public static Point FitToWorkingArea(Point desiredLocation, Rectangle targetScreenWorkingArea, Rectangle contentBounds)
        {
            int originOffset = contentBounds.Location.X;
            // The origin offset is counted on both sides. For example, content at X 5 with width
            // 100 needs 110, so a 1920-wide working area gives maxX 1810.
            int contentRightBound = contentBounds.Width + (2 * originOffset);
            int contentBottomBound = contentBounds.Height + (2 * contentBounds.Location.Y);
            int minX = targetScreenWorkingArea.Left;
            int minY = targetScreenWorkingArea.Top;
            int maxX = targetScreenWorkingArea.Width - contentRightBound;
            int maxY = targetScreenWorkingArea.Height - contentBottomBound;
            return Point.Restrict(desiredLocation, new Rectangle(minX, minY, maxX, maxY));
        }
    }
}
