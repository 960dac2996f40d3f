/*
 * Draws an ObjectView as a rounded box: a header line, then for each group a separator followed by
 * one text row per item. It also hit-tests points against such boxes. CalculateHeight sizes the
 * box from the row and group counts. DrawObject draws into that height and stores the rectangle on
 * the view. FindObjectAt rebuilds the item row positions from the same padding and line height.
 * The font, brush, pen and formats are made once in the static constructor and reused for every
 * draw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Common
{
    public static class ObjectPainter
    {
        private static readonly Brush textBrush;
        private static readonly Font font;
        private static readonly Pen selectedLinePen;
        private static readonly int lineHeight;

        private static readonly StringFormat headerTextFormat;
        private static readonly StringFormat textFormat;

        private const int PADDING_X = 5;
        private const int PADDING_Y = 5;
        private const int DOT_PADDING = 4;

        static ObjectPainter()
        {
            selectedLinePen = new Pen(Color.Orange, 2);
            textBrush = new SolidBrush(Color.Black);
            font = DpiUtil.CreateUnscaledFont("Verdana", 8);
            // Row height in pixels from the unscaled 8pt Verdana font, rounded. All vertical
            // layout is a multiple of it plus padding.
            lineHeight = (int)Math.Round(font.GetHeight());

            headerTextFormat = new StringFormat();
            // Single line with an ellipsis, so long text is cut off instead of wrapping into the
            // next row.
            headerTextFormat.Trimming = StringTrimming.EllipsisCharacter;
            headerTextFormat.FormatFlags |= StringFormatFlags.NoWrap;

            textFormat = new StringFormat();
            textFormat.Trimming = StringTrimming.EllipsisCharacter;
            textFormat.FormatFlags |= StringFormatFlags.NoWrap;
        }

        /// <summary>
        /// Rounded rectangle with 7px corners (14px arc boxes), traced clockwise from the top-left.
        /// The final line runs up the left side to where the first arc starts.
        /// </summary>
        private static GraphicsPath CreatePath(Rectangle rect)
        {
            var path = new GraphicsPath();
            path.AddArc(rect.X, rect.Y, 14, 14, 180, 90);
            path.AddArc(rect.Right - 14, rect.Y, 14, 14, 270, 90);
            path.AddArc(rect.Right - 14, rect.Bottom - 14, 14, 14, 0, 90);
            path.AddArc(rect.X, rect.Bottom - 14, 14, 14, 90, 90);
            path.AddLine(rect.X, rect.Bottom - 14, rect.X, rect.Y + 7);
            return path;
        }


        public static void DrawObject(Graphics graphics, ObjectView view)
        {
            int x = view.Location.X;
            int y = view.Location.Y;
            // The rectangle is recomputed on every draw and stored on the view.
            view.Rectangle = new Rectangle(x, y, view.Width, CalculateHeight(view));
            using(var path = CreatePath(view.Rectangle))
                GraphicsUtil.DrawAndFillPath(graphics, path, view.BackgroundColor, view.IsSelected);

            // dotWidth is the header text width left after padding. Header images reduce it
            // further.
            int dotWidth = view.Width - 2 * PADDING_X;
            int leftX = x + PADDING_X;

            if (view.LeftImage != null)
            {
                // Header images are centred vertically on y + lineHeight, the lower edge of the
                // first row before padding is added.
                var dotLocation = new Point(x + PADDING_X, y + lineHeight - view.LeftImage.Height / 2);
                graphics.DrawImage(view.LeftImage, new Rectangle(dotLocation, view.LeftImage.Size));
                // A left image pushes the header text right. A right image only narrows it.
                leftX += view.LeftImage.Width + PADDING_X;
            }
            if (view.RightImage != null)
            {
                var dotLocation = new Point(x + view.Width - PADDING_X - view.RightImage.Width, y + lineHeight - view.RightImage.Height / 2);
                graphics.DrawImage(view.RightImage, new Rectangle(dotLocation, view.RightImage.Size));
                dotWidth -= view.RightImage.Width + PADDING_X;
            }

            //Draw heading
            y += PADDING_Y;
            // The layout box is two lines tall, but NoWrap keeps the name on one line.
            graphics.DrawString(view.Name, font, textBrush, new RectangleF(leftX, y, dotWidth, 2 * lineHeight), headerTextFormat);
            y += lineHeight;

            //Draw groups
            foreach (var group in view.Groups)
            {
                // Each group adds PADDING_Y before and after its separator, which matches the 2 *
                // numGroups * PADDING_Y term in CalculateHeight.
                y += PADDING_Y;
                var leftPoint = new Point(x, y);
                var rightPoint = new Point(x + view.Width, y);
                GraphicsUtil.DrawLine(graphics, leftPoint, rightPoint, view.BackgroundColor, view.IsSelected);
                y += PADDING_Y;

                //Draw items
                foreach (var item in group.Items)
                {
                    // Text bounds are reset for each item, since the header images changed them.
                    leftX = x + PADDING_X;
                    dotWidth = view.Width - 2 * PADDING_X;
                    if (item.LeftImage != null)
                    {
                        // Item images are centred on the row's midpoint, one pixel lower.
                        var leftDotLocation = new Point(x + PADDING_X, y + lineHeight / 2 - item.LeftImage.Height / 2 + 1);
                        graphics.DrawImage(item.LeftImage, new Rectangle(leftDotLocation, item.LeftImage.Size));
                        leftX += item.LeftImage.Width + DOT_PADDING;
                        dotWidth -= item.LeftImage.Width + DOT_PADDING;
                    }
                    if (item.RightImage != null)
                    {
                        var rightDotLocation = new Point(x + view.Width - PADDING_X - item.RightImage.Width, y + lineHeight / 2 - item.RightImage.Height / 2 + 1);
                        graphics.DrawImage(item.RightImage, new Rectangle(rightDotLocation, item.RightImage.Size));
                        dotWidth -= item.RightImage.Width + DOT_PADDING;
                    }

                    // A per-item font carries the item's style. It and the brush are disposed
                    // after each item is drawn.
                    using (var font = new Font(ObjectPainter.font, item.FontStyle))
                    using (var brush = new SolidBrush(item.Color))
                    {
                        graphics.DrawString(item.Text, font, brush, new RectangleF(leftX, y, dotWidth, 2*lineHeight), textFormat);
                    }

                    if (item.IsSelected)
                        graphics.DrawRectangle(selectedLinePen, x, y, view.Width, lineHeight + 1);
                    y += lineHeight;
                }
            }
        }

        /// <summary>
        /// The header counts as one row, and the height never drops below four rows. For example,
        /// one group of 5 items gives 6 rows and numGroups 2, so the height is 6 * lineHeight + 20.
        /// </summary>
        public static int CalculateHeight(ObjectView view)
        {
            int numRows = 1;
            foreach (var group in view.Groups)
            {
                numRows += group.Items.Count;
            }
            numRows = Math.Max(4, numRows);
            int numGroups = view.Groups.Count + 1;

            return numRows * lineHeight + 2 * numGroups * PADDING_Y;
        }


        public static ObjectFindResult FindObjectAt(Point location, ObjectViewCollection views)
        {
            // Scans from the end, so views later in the list win where boxes overlap.
            for (int i = views.Count - 1; i >= 0; i--)
            {
                var view = views[i];
                var viewRect = new Rectangle(view.Location, new Size(view.Width, CalculateHeight(view)));
                if (viewRect.Contains(location))
                    {
                    //Check is done to see if you are hovering over a item, if so you will be selecting the item
                    int itemY = view.Location.Y + lineHeight + 3 * PADDING_Y;
                    // The first row sits lineHeight + 3 * PADDING_Y below the top: header padding,
                    // the header row, and padding on both sides of the first separator. Each later
                    // group adds 2 * PADDING_Y, as in DrawObject.
                    foreach (var group in view.Groups)
                        {
                        foreach (var item in group.Items)
                        {
                            var itemRect = new Rectangle(view.Location.X, itemY, view.Width, lineHeight);
                            if (itemRect != Rectangle.Empty && itemRect.Contains(location))
                                return new ObjectFindResult(view.Object, item.Item);
                            itemY += lineHeight;
                        }
                        itemY += 2 * PADDING_Y;
                    }
                    // The point is inside the box but on no item row, for example the header,
                    // padding, or the empty rows added by the four-row minimum.
                    return new ObjectFindResult(view.Object, null);
                }
            }
            // Null when no view contains the point.
            return null;
        }
    }

    public class ObjectViewCollection : List<ObjectView>
    {
        public ObjectView this[object obj]
        {
            get
            {
                // An int argument indexes by position. Any other value finds the first view whose
                // Object equals it, or null. A view whose Object is a boxed int can therefore only
                // be reached by position.
                if (obj is int) return base[(int) obj];
                return Find(objectView => Equals(objectView.Object, obj));
            }
        }
    }
}
