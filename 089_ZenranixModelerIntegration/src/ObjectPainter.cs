/*
 * Draws and hit-tests box diagrams of objects. Each ObjectView is a rounded box with a header
 * naming the object, optional left and right header images, and groups of text rows separated by
 * horizontal lines. DrawObject lays the box out top-down and stores its bounds on the view.
 * CalculateHeight and FindObjectAt repeat the same vertical spacing, so hit regions line up with
 * the drawn rows. Fonts, formats and line height are static state set in the static constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Integration
{
    public static class ObjectPainter
    {
        private static readonly Brush textBrush;
        private static readonly Font font;
        private static readonly Pen selectedLinePen;
        private static readonly StringFormat headerTextFormat;
        private static readonly StringFormat textFormat;
        /// <summary>
        /// This is not readonly so OverrideLineHeight can replace it; every row height and hit
        /// region is computed from it.
        /// </summary>
        private static int lineHeight;

        /// <summary>
        /// Horizontal inset of text and images from the box edges, and the vertical gap above the
        /// header and on each side of a separator.
        /// </summary>
        private const int PADDING_X = 5;
        private const int PADDING_Y = 5;
        /// <summary>
        /// Gap between an item's images, and between images and text.
        /// </summary>
        private const int DOT_PADDING = 4;

        static ObjectPainter()
        {
            selectedLinePen = StyleSheet.SelectionPen;
            textBrush = new SolidBrush(Color.Black);
            font = StyleSheet.SmallUnscaledFont;
            // The font height is rounded to whole pixels; for example, 12.6 becomes 13.
            lineHeight = (int)Math.Round(font.GetHeight());
            // Both formats draw one line and end overflowing text with an ellipsis, so long text
            // never grows the box.
            headerTextFormat = new StringFormat();
            headerTextFormat.Trimming = StringTrimming.EllipsisCharacter;
            headerTextFormat.FormatFlags |= StringFormatFlags.NoWrap;
            textFormat = new StringFormat();
            textFormat.Trimming = StringTrimming.EllipsisCharacter;
            textFormat.FormatFlags |= StringFormatFlags.NoWrap;
        }

        /// <summary>
        /// Builds a rounded outline with 14-pixel corner arcs (radius 7), going clockwise from the
        /// top-left corner. Consecutive arcs are joined by straight edges, and the final line runs
        /// up the left side.
        /// </summary>
        private static GraphicsPath CreatePath(Rectangle rect)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(rect.X, rect.Y, 14, 14, 180, 90);
            path.AddArc(rect.Right - 14, rect.Y, 14, 14, 270, 90);
            path.AddArc(rect.Right - 14, rect.Bottom - 14, 14, 14, 0, 90);
            path.AddArc(rect.X, rect.Bottom - 14, 14, 14, 90, 90);
            path.AddLine(rect.X, rect.Bottom - 14, rect.X, rect.Y + 7);
            return path;
        }

        public static void OverrideLineHeight(int height)
        {
            // The new value applies to all later drawing, height calculation and hit testing, for
            // every view.
            lineHeight = height;
        }

        public static void DrawObject(Graphics graphics, ObjectView view)
        {
            int x = view.Location.X;
            int y = view.Location.Y;

            // The height comes from CalculateHeight so the stored rectangle matches what
            // FindObjectAt tests.
            view.Rectangle = new Rectangle(x, y, view.Width, CalculateHeight(view));

            using (GraphicsPath path = CreatePath(view.Rectangle))
            {
                GraphicsUtil.DrawAndFillPath(graphics, path, view.ForegroundColor, view.BackgroundColor, 2, view.IsSelected);
            }

            //Calculate space for the name of the object
            int width = view.Width - PADDING_X * 2;
            // The header text starts after the left padding and moves right past a left image; a
            // right image only narrows it.
            int left = x + PADDING_X;

            if (view.LeftImage != null)
            {
                // The image is centred on y + lineHeight. For example, lineHeight 13 and a
                // 16-pixel image put its top 13 - 8 = 5 pixels below the box top.
                Point leftImagePoint = new Point(x + PADDING_X, y + lineHeight - view.LeftImage.Height / 2);
                graphics.DrawImage(view.LeftImage, new Rectangle(leftImagePoint, view.LeftImage.Size));
                left += view.LeftImage.Width + PADDING_X;
            }
            if (view.RightImage != null)
            {
                // Right-aligned inside the right padding, at the same vertical centre as the left
                // image.
                Point rightImagePoint = new Point(x + view.Width - PADDING_X - view.RightImage.Width, y + lineHeight - view.RightImage.Height / 2);
                graphics.DrawImage(view.RightImage, new Rectangle(rightImagePoint, view.RightImage.Size));
                width -= view.RightImage.Width + PADDING_X;
            }

            y += PADDING_Y;
            // The text rectangle is two lines tall, but NoWrap keeps the header on one line, and
            // the cursor advances by only one lineHeight.
            graphics.DrawString(view.Name, font, textBrush, new RectangleF(left, y, width, 2 * lineHeight), headerTextFormat);
            y += lineHeight;

            foreach (ObjectItemGroup itemGroup in view.Groups)
            {
                // Each group adds PADDING_Y above and below its separator, 10 pixels in all, which
                // matches the 2 * PADDING_Y per group in CalculateHeight.
                y += PADDING_Y;
                GraphicsUtil.DrawLine(graphics, new Point(x, y), new Point(x + view.Width, y), view.ForegroundColor, view.IsSelected);
                y += PADDING_Y;

                foreach (ObjectItem viewItem in itemGroup.Items)
                {
                    //Calculate space for the item text
                    int itemLeft = x + PADDING_X;
                    int itemWidth = view.Width - PADDING_X * 2;

                    if (viewItem.LeftImage != null)
                    {
                        // The image is centred on the row's middle and moved down one pixel. For
                        // example, lineHeight 13 and a 10-pixel image give y + 6 - 5 + 1 = y + 2.
                        Point imageDrawPoint = new Point(x + PADDING_X, y + (lineHeight / 2) - (viewItem.LeftImage.Height / 2) + 1);
                        graphics.DrawImage(viewItem.LeftImage, new Rectangle(imageDrawPoint, viewItem.LeftImage.Size));
                        itemLeft += viewItem.LeftImage.Width + DOT_PADDING;
                        itemWidth -= viewItem.LeftImage.Width + DOT_PADDING;
                    }

                    if (viewItem.RightImages != null)
                    {
                        // Width and height come from the first image alone, and each slot is that
                        // width + DOT_PADDING + 1. For example, three 8-pixel images take 3 * 13 =
                        // 39 pixels.
                        int unionImageWidth = viewItem.RightImages.Count * (viewItem.RightImages[0].Width + DOT_PADDING + 1);
                        int unionImageHeight = viewItem.RightImages[0].Height;

                        // The images end flush with the box's right edge; unlike the header image,
                        // there is no right padding.
                        Point imageDrawPoint = new Point(x + view.Width - unionImageWidth, y + (lineHeight / 2) - (unionImageHeight / 2) + 1);

                        foreach (Image image in viewItem.RightImages)
                        {
                            graphics.DrawImage(image, new Rectangle(imageDrawPoint, image.Size));
                            imageDrawPoint = new Point(imageDrawPoint.X + image.Width + DOT_PADDING + 1, imageDrawPoint.Y);
                        }

                        // The text loses the images' width plus one more DOT_PADDING gap.
                        itemWidth -= unionImageWidth + DOT_PADDING;
                    }

                    // A font and brush are made per item so its style and colour apply; both are
                    // disposed right after drawing.
                    using (Font viewFont = new Font(font, viewItem.FontStyle))
                    {
                        using (var brush = new SolidBrush(viewItem.Color))
                        {
                            graphics.DrawString(viewItem.Text, viewFont, brush, new RectangleF(itemLeft, y, itemWidth, 2 * lineHeight), textFormat);
                        }
                    }

                    if (viewItem.IsSelected)
                    {
                        // The selection frame spans the full box width and one row plus a pixel.
                        graphics.DrawRectangle(selectedLinePen, x, y, view.Width, lineHeight + 1);
                    }

                    // Rows within a group follow each other with no gap.
                    y += lineHeight;
                }
            }
        }

        public static int CalculateHeight(ObjectView view)
        {
            // The count is one header line plus every item, but never fewer than 4 lines. Then 2 *
            // PADDING_Y is added for the header and for each group. For example, lineHeight 13 and
            // groups of 3 and 2 items give 6 * 13 + 2 * 3 * 5 = 108, while an empty view gives 4 *
            // 13 + 10 = 62.
            int totalLines = 1;

            foreach (ObjectItemGroup itemGroup in view.Groups)
            {
                totalLines += itemGroup.Items.Count;
            }

            totalLines = Math.Max(4, totalLines);

            int totalGroups = view.Groups.Count + 1;
            return totalLines * lineHeight + 2 * totalGroups * PADDING_Y;
        }

        public static ObjectFindResult FindObjectAt(Point location, ObjectViewCollection views)
        {
            // Views are scanned from last to first, so the one latest in the collection wins where
            // boxes overlap. The result is null when no box contains the point.
            for (int i = views.Count - 1; i >= 0; i--)
            {
                ObjectView view = views[i];
                Rectangle size = new Rectangle(new Point(view.Location.X, view.Location.Y), new Size(view.Width, CalculateHeight(view)));
                if (size.Contains(location))
                {
                    // The first row starts lineHeight + 3 * PADDING_Y below the top. That space is
                    // the top padding, the header line, and the padding on both sides of the first
                    // separator, as in DrawObject.
                    Rectangle region = new Rectangle(view.Location.X, view.Location.Y + lineHeight + PADDING_Y * 3, view.Width, lineHeight);
                    foreach (ObjectItemGroup itemGroup in view.Groups)
                    {
                        foreach (ObjectItem viewItem in itemGroup.Items)
                        {
                            if (region != Rectangle.Empty && region.Contains(location))
                            {
                                return new ObjectFindResult(view.Object, viewItem.Item);
                            }

                            region.Y += lineHeight;
                        }

                        // Skips the padding around the next group's separator.
                        region.Y += PADDING_Y * 2;
                    }

                    // A point inside the box but on no row, such as on the header or padding,
                    // returns the view with a null item.
                    return new ObjectFindResult(view.Object, null);
                }
            }
            return null;
        }
    }

    public class ObjectViewCollection : List<ObjectView>
    {
        public ObjectView this[object obj]
        {
            get
            {
                // An int key is always read as a position and never matched against Object. Any
                // other key returns the first view whose Object equals it, or null.
                if (obj is int)
                {
                    int index = (int)obj;
                    return base[index];
                }

                return Find(objectView => Equals(objectView.Object, obj));
            }
        }
    }

    public class ObjectView
    {
        /// <summary>
        /// Set by DrawObject to the bounds last drawn; Empty until then.
        /// </summary>
        internal Rectangle Rectangle { get; set; } = Rectangle.Empty;

        /// <summary>
        /// Constructor of ObjectView
        /// </summary>
        /// <param name="obj">Object attached to this objectView</param>
        public ObjectView(object obj, string name, int width, Color foregroundColor, Color backgroundColor)
        {
            Object = obj;
            Name = name;
            Width = width;
            ForegroundColor = foregroundColor;
            BackgroundColor = backgroundColor;
            Location = Eto.Drawing.Point.Empty;
            IsSelected = false;
            LeftImage = null;
            RightImage = null;
            Groups = new List<ObjectItemGroup>();
        }

        public object Object { get; }

        public string Name { get; }

        public int Width { get; }

        public Color ForegroundColor { get; set; }

        public Color BackgroundColor { get; set; }

        public Eto.Drawing.Point Location { get; set; }

        public bool IsSelected { get; set; }

        public Image LeftImage { get; set; }

        public Image RightImage { get; set; }

        public List<ObjectItemGroup> Groups { get; }
    }

    public class ObjectItemGroup
    {
        public ObjectItemGroup()
        {
            Items = new List<ObjectItem>();
        }

        public List<ObjectItem> Items { get; }
    }

    public class ObjectItem
    {
        /// <summary>
        /// Public items start black and regular; colour and style can be changed through their
        /// setters.
        /// </summary>
        public ObjectItem(object item, string text) : this(item, text, Color.Black)
        {

        }

        private ObjectItem(object item, string text, Color color)
        {
            Item = item;
            Text = text;
            Color = color;
            FontStyle = FontStyle.Regular;
            IsSelected = false;
            LeftImage = null;
            RightImages = null;
        }

        public object Item { get; }

        public string Text { get; set; }

        public Color Color { get; set; }

        public FontStyle FontStyle { get; set; }

        public bool IsSelected { get; set; }

        public Image LeftImage { get; }

        /// <summary>
        /// Null means no right images. When set, DrawObject sizes every slot from the first image.
        /// </summary>
        public List<Image> RightImages { get; set; }
    }

    public class ObjectFindResult
    {
        public ObjectFindResult(object obj, object item)
        {
            Object = obj;
            Item = item;
        }

        public object Object { get; }

        /// <summary>
        /// Null when the point hit the box but no item row.
        /// </summary>
        public object Item { get; }
    }
}
