using System.Drawing;

namespace Zenranix.Modeler.WebUI.Forms
{
    /// <summary>
    /// The brushes the page editor's views share for what they draw alike: the headers of table
    /// columns and layout grids, text that shows a reference to the domain model, and the header
    /// of a custom widget.
    /// </summary>
    public static class PageEditorColors
    {
        /// <summary>
        /// The same beige as the header cells of a table.
        /// </summary>
        public static readonly Brush TableRowColumnHeaderBrush = new SolidBrush(Color.Beige);

        public static readonly Brush LayoutGridHeaderBrush = new SolidBrush(Color.FromArgb(230, 230, 230));

        /// <summary>
        /// The blue the page editor draws bound (attribute and entity) text in.
        /// </summary>
        public static readonly Brush ReferenceTextBrush = new SolidBrush(Color.FromArgb(0, 102, 204));

        public static readonly Brush CustomWidgetBackgroundBrush = new SolidBrush(Color.FromArgb(240, 240, 240));
    }
}
