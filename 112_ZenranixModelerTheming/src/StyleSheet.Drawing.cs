using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// The fonts, brushes, pens and spacings the GDI+ drawn editors share (page editor, microflow and
    /// mapping canvases, document templates). Fonts are built once from the system's dialog font and
    /// shared, so a caller must not dispose them; the "unscaled" fonts are divided by the DPI factor for
    /// canvases that scale their drawing themselves. Brushes and pens that take a theme colour are
    /// built on each read, so they follow a change of theme.
    /// </summary>
    public static partial class StyleSheet
    {
        private const float DEFAULT_FONT_SIZE = 8.25f;
        private const float SMALL_FONT_SIZE = 7.5f;
        private const float EXTRA_SMALL_FONT_SIZE = 6.5f;
        private const float TITLE_FONT_SIZE = 12f;
        private const float CUSTOM_CSS_FONT_SIZE = 9f;

        private static readonly FontFamily defaultFontFamily = SystemFonts.DefaultFont.FontFamily;

        public static readonly Font DefaultFont = new Font(defaultFontFamily, DEFAULT_FONT_SIZE);
        public static readonly Font SmallFont = new Font(defaultFontFamily, SMALL_FONT_SIZE);

        public static readonly Font SmallUnscaledFont = new Font(defaultFontFamily, SMALL_FONT_SIZE / DpiUtil.DpiAware());
        public static readonly Font ExtraSmallUnscaledFont = new Font(defaultFontFamily, EXTRA_SMALL_FONT_SIZE / DpiUtil.DpiAware());
        public static readonly Font MicroflowSmallUnscaledFont = SmallUnscaledFont;

        /// <summary>
        /// The page editor's fonts: normal and small text, the captions of titles, the text of bound
        /// (attribute and entity) objects and the width labels of table columns.
        /// </summary>
        public static readonly Font normalFont = DefaultFont;
        public static readonly Font smallFont = SmallFont;
        public static readonly Font titleFont = new Font(defaultFontFamily, TITLE_FONT_SIZE, FontStyle.Bold);
        public static readonly Font BoundObjectFont = DefaultFont;
        public static readonly Font WidthFont = new Font(defaultFontFamily, EXTRA_SMALL_FONT_SIZE);

        public static readonly Font CustomCssFont = new Font(FontFamily.GenericMonospace, CUSTOM_CSS_FONT_SIZE);

        public static Brush NormalTextBrush => new SolidBrush(Legacy(ColorScheme.Text.Default));
        public static Brush normalTextBrush => NormalTextBrush;
        public static Brush SubtleBrush => new SolidBrush(Legacy(ColorScheme.MappingEditor.SubtleText));
        public static Brush CaptionBrush => new SolidBrush(Legacy(ColorScheme.MicroflowEditor.Activity.Caption));

        public static Pen SelectionPen => new Pen(Legacy(ColorScheme.Border.Selection), 2);
        public static Pen HoverPen => new Pen(Legacy(ColorScheme.Background.Highlight), 1);

        /// <summary>
        /// The same blue the page editor draws bound text in (PageEditorColors.ReferenceTextBrush).
        /// </summary>
        public static readonly Brush BoundObjectTextBrush = new SolidBrush(Color.FromArgb(0, 102, 204));
        public static readonly Brush BoundObjectBackGroundBrush = new SolidBrush(Color.FromArgb(240, 240, 240));
        public static readonly Brush dataViewBackGroundBrush = new SolidBrush(Color.FromArgb(250, 250, 250));

        /// <summary>
        /// The same beige as the page editor's table row and column headers.
        /// </summary>
        public static readonly Brush TableCellHeaderBackGroundBrush = new SolidBrush(Color.Beige);

        public static readonly Pen splitPaneBorderPen = new Pen(Color.DarkGray, 1);
        public static readonly Pen splitPaneSplitPen = new Pen(Color.Gray, 1) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash };

        public static readonly Color StaticAssistRecommendationColor = Color.FromArgb(255, 5, 149, 219);
        public static readonly Color StaticAssistRecommendationFadingLayerColor = Color.FromArgb(102, 5, 149, 219);

        public static readonly int DropZonePadding = DpiUtil.DpiAware(4);
        public static readonly int dropZonePadding = DropZonePadding;
        public static readonly int textAreaTextPadding = DpiUtil.DpiAware(3);

        public static readonly Eto.Drawing.Size DefaultIconSize = new Eto.Drawing.Size(16, 16);

        private static Color Legacy(ColorSchemeColor color)
        {
            return ((Eto.Drawing.Color)color).ToLegacy();
        }
    }
}
