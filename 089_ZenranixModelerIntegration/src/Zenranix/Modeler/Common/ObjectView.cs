/*
 * Holds the display model that ObjectPainter draws. A view has a fixed object, name and width, a
 * settable look and position, and a list of groups. Each group holds items with text, colour, font
 * style, selection and optional images.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.Common
{
    public class ObjectView
    {
        public ObjectView(object obj, string name, int width) : this(obj, name, width, Color.LightGray)
        { }

        /// <summary>
        /// A new view starts at Point.Empty, unselected, with no images and no groups.
        /// </summary>
        public ObjectView(object obj, string name, int width, Color backgroundColor)
        {
            Object = obj;
            Name = name;
            Width = width;
            BackgroundColor = backgroundColor;
            Location = Point.Empty;
            IsSelected = false;
            LeftImage = null;
            RightImage = null;
            Groups = new List<ObjectItemGroup>();
        }

        public object Object { get; }
        public string Name { get; }
        public int Width { get; }

        public Color BackgroundColor { get; set; }
        public Point Location { get; set; }
        public bool IsSelected { get; set; }
        public Image LeftImage { get; set; }
        public Image RightImage { get; set; }

        /// <summary>
        /// Set by ObjectPainter.DrawObject and stays empty until the view is first drawn.
        /// </summary>
        internal Rectangle Rectangle { get; set; } = Rectangle.Empty;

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
        public ObjectItem(object item, string text) : this(item, text, Color.Black)
        { }

        /// <summary>
        /// Private, so every item starts black. Callers change the colour through the setter.
        /// </summary>
        private ObjectItem(object item, string text, Color color)
        {
            Item = item;
            Text = text;
            Color = color;
            FontStyle = FontStyle.Regular;
            IsSelected = false;
            LeftImage = null;
            RightImage = null;
        }

        public object Item { get; }
        public string Text { get; set; }
        public Color Color { get; set; }
        public FontStyle FontStyle { get; set; }
        public bool IsSelected { get; set; }
        /// <summary>
        /// Only a constructor can assign this, and the constructor sets it to null.
        /// </summary>
        public Image LeftImage { get; }
        public Image RightImage { get; set; }
    }
}
