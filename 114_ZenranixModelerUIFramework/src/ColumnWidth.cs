/*
 * Holds how wide a table column is. The static factories produce one of five kinds, and GetWidth
 * turns the kind into the pixel value the table puts on the column's layout, where -1 leaves the
 * width to the layout. Only Absolute carries a caller-given number.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    public class ColumnWidth
    {
        private readonly int width;

        internal ColumnWidthKind ColumnWidthKind { get; }

        private ColumnWidth(ColumnWidthKind columnWidthKind)
        {
            ColumnWidthKind = columnWidthKind;
            if (columnWidthKind == ColumnWidthKind.AutoExpand)
            {
                width = 1;
            }
        }

        private ColumnWidth(int width)
            : this(ColumnWidthKind.Absolute)
        {
            // Zero is accepted; a negative width is rejected by Validate.Argument before the field
            // is set.
            Validate.Argument(width >= 0, "Column width should be zero or greater.");
            this.width = width;
        }

        /// <summary>
        /// Each access builds a new instance, so columns never share a width object.
        /// </summary>
        public static ColumnWidth AutoExpand => new ColumnWidth(ColumnWidthKind.AutoExpand);

        public static ColumnWidth SizeToContent => new ColumnWidth(ColumnWidthKind.SizeToContent);

        public static ColumnWidth ControlMargin => new ColumnWidth(ColumnWidthKind.ControlMargin);

        public static ColumnWidth Spacing => new ColumnWidth(ColumnWidthKind.Spacing);

        public static ColumnWidth Absolute(int width) => new ColumnWidth(width);

        internal int GetWidth(IUIFrameworkControlInner propertiesControl)
        {
            switch (ColumnWidthKind)
            {
                case ColumnWidthKind.AutoExpand:
                case ColumnWidthKind.SizeToContent:
                    // -1 leaves the width unset, so the layout sizes the column from its content
                    // or, when the item expands, from the space left over.
                    return -1;
                case ColumnWidthKind.Absolute:
                    return width;
                case ColumnWidthKind.ControlMargin:
                    // Example: a control margin of 120 gives a column 128 wide.
                    return propertiesControl.ControlMargin + 8;
                case ColumnWidthKind.Spacing:
                    return 8;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
