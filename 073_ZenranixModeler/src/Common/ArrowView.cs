/*
 * Draws model arrows on a WinForms Graphics surface and finds which arrow lies under a point.
 * ArrowView holds one arrow's owner object, end points, selection flag and optional image.
 * ArrowViewCollection keeps the arrows in paint order and can look one up by index or by owner.
 * Paint draws the collection in list order, and FindArrowAt scans it in reverse so the arrow drawn
 * last wins a hit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.Utility.ArrowRenderer;

namespace Zenranix.Modeler.Common
{
    public static class ArrowPainter
    {
        public static void Paint(Graphics graphics, ArrowViewCollection arrows)
        {
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (ArrowView arrow in arrows)
            {
                DrawArrowView(graphics, arrow);
            }
        }

        public static void DrawArrowView(Graphics graphics, ArrowView arrow)
        {
             // Arrows from a view are always drawn solid with a closed head; only the selection
             // and the image vary.
             DrawArrow(graphics, arrow.StartPoint, arrow.EndPoint, arrow.IsSelected, false, true, arrow.Image);
        }

        public static void DrawArrow(Graphics graphics, Point from, Point to)
        {
            DrawArrow(graphics, from, to, false);
        }

        public static void DrawArrow(Graphics graphics, Point from, Point to, bool isSelected)
        {
            DrawArrow(graphics, from, to, isSelected, false);
        }

        public static void DrawArrow(Graphics graphics, Point from, Point to, bool isSelected, bool dashed)
        {
            DrawArrow(graphics, from, to, isSelected, dashed, true);
        }

        public static void DrawArrow(Graphics graphics, Point from, Point to, bool isSelected, bool dashed, bool closedArrow)
        {
            DrawArrow(graphics, from, to, isSelected, dashed, closedArrow, null);
        }

        public static void DrawArrow(Graphics graphics, Point from, Point to, bool isSelected, bool dashed, bool closedArrow, Image image)
        {
            // Selection is shown only by line width: 2 when selected, 1 otherwise.
            Pen pen = new Pen(Color.Black, isSelected ? 2 : 1);
            if (dashed)
            {
                pen.DashStyle = DashStyle.Custom;
                pen.DashPattern = new float[] {4, 4};
            }
            new DirectedLine(from, to, Brushes.Black, closedArrow, 8, 60).Draw(graphics, pen);

            if (image != null)
            {
                // The image sits at the quarter point nearer to from, not at the middle: from
                // (0,0) to (100,40) gives (25,10).
                Point midpoint = new Point((3*from.X + to.X)/4, (3*from.Y + to.Y)/4);
                // Shifts by half the image size so the image is centred on that point; a 20 by 10
                // image at (25,10) is drawn from (15,5).
                Point position = new Point(midpoint.X - image.Width/2, midpoint.Y - image.Height/2);
                graphics.DrawImage(image, position);
            }
        }

        public static ArrowView FindArrowAt(Point location, ArrowViewCollection arrows)
        {
            ArrowView found = null;
            // Walks from the last arrow back to the first, so where arrows overlap, the one
            // painted last, and so on top, is returned.
            for (int i = arrows.Count - 1; i >= 0; i--)
            {
                // A point counts as a hit when Distance.ToLine reports less than 5 from the
                // segment; with no hit or an empty collection the result stays null.
                if (Distance.ToLine(location, arrows[i].StartPoint, arrows[i].EndPoint) < 5)
                {
                    found = arrows[i];
                    break;
                }
            }
            return found;
        }
    } 

    public class ArrowViewCollection : List<ArrowView>
    {
        public ArrowViewCollection()
        {
        }

        public ArrowViewCollection(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Reached only when the argument's static type is object; a plain int argument picks the
        /// inherited List indexer instead.
        /// </summary>
        public ArrowView this[object obj]
        {
            get
            {
                ArrowView found = null;
                if (obj is Int32)
                {
                    found = base[(Int32)obj];
                }
                else
                {
                    foreach (ArrowView arrow in this)
                    {
                        // Compares the owner objects by reference and returns the first match or
                        // null; a null argument matches an arrow whose Object is null.
                        if (arrow.Object == obj)
                        {
                            found = arrow;
                            break;
                        }
                    }
                }
                return found;
            }
        }
    }

    public class ArrowView
    {
        private object obj;
        private Point startPoint;
        private Point endPoint;
        private bool isSelected;
        private Image image;

        public ArrowView(object obj, Point startPoint, Point endPoint)
        {
            this.obj = obj;
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.isSelected = false;
            this.image = null;
        }

        public object Object
        {
            get { return obj; }
            set { obj = value; }
        }

        public Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        public Point EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }
    }
}
