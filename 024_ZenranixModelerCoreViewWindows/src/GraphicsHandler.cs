/*
 * Measures and draws text for Eto drawing code with WPF FormattedText. Both paths build the text
 * through BuildFormattedText, which accepts only fonts backed by Eto's WPF FontHandler and only
 * None or ellipsis trimming. Measuring limits only the width, while drawing limits both width and
 * height to the target rectangle.
 */
using System;
using System.Globalization;
using Eto.Drawing;
using Eto.Wpf;
using Eto.Wpf.Drawing;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.Utility;
using WpfGraphics = System.Windows.Media.DrawingContext;
using WpfBrush = System.Windows.Media.Brush;
using WpfColors = System.Windows.Media.Colors;
using WpfFormattedText = System.Windows.Media.FormattedText;
using WpfSolidColorBrush = System.Windows.Media.SolidColorBrush;
using WpfTextTrimming = System.Windows.TextTrimming;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.Windows
{
    [Service]
    public class GraphicsHandler : IGraphicsHandler
    {
        public SizeF MeasureString(Font font, string text, float width, [NotNull] StringFormat format, double pixelsPerDip)
        {
            WpfFormattedText formattedText = BuildFormattedText(font, text, format, pixelsPerDip);
            // Only the wrapping width is set, so the result reports the full wrapped height, and
            // the width includes trailing spaces.
            formattedText.MaxTextWidth = width;
            return new SizeF((float)formattedText.WidthIncludingTrailingWhitespace, (float)formattedText.Height);
        }

        public void DrawString(Eto.Drawing.Graphics graphics, string text, Font font, SolidBrush brush, RectangleF rectangle, [NotNull] StringFormat format)
        {
            WpfGraphics wpfGraphics = graphics?.ControlObject as WpfGraphics;
            // Null graphics, or graphics not backed by a WPF DrawingContext, draws nothing.
            if (wpfGraphics != null)
            {
                WpfFormattedText formattedText = BuildFormattedText(font, text, format, graphics.PixelsPerPoint, brush);
                formattedText.MaxTextWidth = rectangle.Width;
                formattedText.MaxTextHeight = rectangle.Height;
                wpfGraphics.DrawText(formattedText, GetTextLocation(formattedText));
            }

            // Horizontal position is always the rectangle's left edge. For Center: rectangle Y 10
            // and height 40 (center 30), with text height 16, gives Y 22. Far alignment throws.
            System.Windows.Point GetTextLocation(WpfFormattedText formattedText)
                => format.LineAlignment switch
                    {
                        StringAlignment.Near => rectangle.Location.ToWpf(),
                        StringAlignment.Center => new System.Windows.Point(rectangle.Location.X, rectangle.Center.Y - (formattedText.Height / 2)),
                        _ => throw new ArgumentOutOfRangeException()
                    };
        }

        /// <summary>
        /// Used when no brush is passed, as in MeasureString, where colour does not affect size.
        /// </summary>
        private static readonly WpfBrush DEFAULT_BRUSH = new WpfSolidColorBrush (WpfColors.Red);

        [NotNull]
        private WpfFormattedText BuildFormattedText(Font font, string text, [NotNull] StringFormat format, double pixelsPerDip, Brush brush = null)
        {
            if (font.Handler is FontHandler fontHandler)
            {
                // Font size is the handler's PixelSize, direction is fixed left-to-right, and the
                // culture is the current UI culture.
                var result = new WpfFormattedText(text, CultureInfo.CurrentUICulture, global::System.Windows.FlowDirection.LeftToRight, fontHandler.WpfTypeface, fontHandler.PixelSize, brush?.ToWpf() ?? DEFAULT_BRUSH, pixelsPerDip);
                result.Trimming = format.Trimming switch
                {
                    StringTrimming.None => WpfTextTrimming.None,
                    StringTrimming.EllipsisCharacter => WpfTextTrimming.CharacterEllipsis,
                    _ => throw new ArgumentOutOfRangeException(nameof(StringFormat.Trimming))
                };
                return result;
            }

            throw new InvalidOperationException();
        }
    }
}
