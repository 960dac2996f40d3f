/*
 * Lays out, paints and hit-tests small image buttons placed around or inside a view's rectangle.
 * DrawOperationButtons and FindOperationButton both get their layout from
 * CalculateButtonRectangles, so what is painted and what is clicked come from the same geometry.
 * Each button's size is built from padding, a 16-pixel image and, if wanted, the measured width of
 * its text. The button is then placed at the anchor point named by its ContentAlignment and pushed
 * outward, or inward, by half its size plus padding. If labelled buttons overlap or break out of
 * the view, the whole layout is recomputed without text.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.FormEditorControls.ActionButtons
{
    internal static class ActionButtonsUtil
    {
        private static readonly int IMAGE_WIDTH = 16.DpiAware();
        private static readonly int IMAGE_HEIGHT = 16.DpiAware();
        private static readonly int PADDING = 4.DpiAware();
        /// <summary>
        /// The button height is the image height plus padding above and below it, which is 4 + 16 +
        /// 4 = 24 for the unscaled values.
        /// </summary>
        private static readonly int BUTTON_HEIGHT = PADDING + IMAGE_HEIGHT + PADDING;

        private static readonly Font textFont = StyleSheet.DefaultFont;
        private static readonly Brush textBrush = Brushes.DimGray;
        private static readonly Brush backgroundBrush = new SolidBrush(Color.FromArgb(0xe6, 0xe6, 0xe6));

        /// <summary>
        /// The layout is computed the same way FindOperationButton computes it, so every painted
        /// rectangle matches the rectangle that is hit-tested.
        /// </summary>
        public static void DrawOperationButtons(Graphics graphics, IViewWithActionButtons viewWithActionButtons)
        {
            ActionButtonsConfig config = viewWithActionButtons.GetActionButtonsConfig();

            bool drawTexts = CalculateButtonRectangles(graphics, viewWithActionButtons.Rectangle, config, out Dictionary<ActionButton, Rectangle> buttonRectangles);

            // Reverse the drawing order, so that the first button is on top
            foreach (ActionButton button in config.Buttons.Reverse())
            {
                Rectangle buttonRectangle = buttonRectangles[button];
                graphics.FillRectangle(backgroundBrush, buttonRectangle);
                graphics.DrawImage(button.Image, buttonRectangle.X + PADDING, buttonRectangle.Y + PADDING, IMAGE_WIDTH, IMAGE_HEIGHT);

                if (drawTexts)
                {
                    // The text starts one PADDING to the right of the divider line drawn next. The
                    // divider sits at X + PADDING + IMAGE_WIDTH + PADDING, and GetButtonRectangle
                    // reserves PADDING + text width + PADDING after it.
                    graphics.DrawString(button.Text, textFont, textBrush, buttonRectangle.X + PADDING + IMAGE_WIDTH + PADDING + PADDING, buttonRectangle.Y + PADDING);
                    graphics.DrawLine(Pens.DarkGray, buttonRectangle.X + PADDING + IMAGE_WIDTH + PADDING, buttonRectangle.Y, buttonRectangle.X + PADDING + IMAGE_WIDTH + PADDING, buttonRectangle.Bottom);
                }

                graphics.DrawRectangle(Pens.DimGray, buttonRectangle);
            }
        }

        /// <summary>
        /// Returns whether text should be drawn, and hands the matching rectangles back through the
        /// out parameter. Text is kept only when config.DrawTexts is set, no two buttons overlap,
        /// and, for inside placement, every button lies within the view. Otherwise the buttons are
        /// recomputed image-only and the method returns false.
        /// </summary>
        private static bool CalculateButtonRectangles(Graphics graphics, Rectangle viewRectangle, ActionButtonsConfig config, out Dictionary<ActionButton, Rectangle> buttonRectangles)
        {
            buttonRectangles = GetButtonRectangles(graphics, viewRectangle, config.Buttons, config.InsideRectangle, config.DrawTexts);

            if (config.DrawTexts)
            {
                // The containment test applies only to inside placement, because outside placement
                // puts buttons beyond the view's edges on purpose.
                bool detectViewRectangleBreak = config.InsideRectangle && buttonRectangles.Values.Any(rect => !viewRectangle.Contains(rect));
                // RectanglesOverlap inflates each rectangle by PADDING, so two buttons count as
                // clashing once their gap is smaller than 2 × PADDING.
                bool needToDisableText = RectanglesOverlap(buttonRectangles.Values.ToList(), PADDING) || detectViewRectangleBreak;
                if (needToDisableText)
                {
                    // Disable text and recalculate rectangles
                    buttonRectangles = GetButtonRectangles(graphics, viewRectangle, config.Buttons, config.InsideRectangle, drawText: false);
                    return false;
                }
            }

            return config.DrawTexts;
        }

        /// <summary>
        /// Each unordered pair is compared once. Inflate changes only local copies, because
        /// Rectangle is a struct, so the list itself is never modified. A list with zero or one
        /// rectangle returns false.
        /// </summary>
        private static bool RectanglesOverlap(IList<Rectangle> rectangles, int margin)
        {
            for (int i = 0; i < rectangles.Count; i++)
            {
                // Check if the rectangles (at i-th and j-th index) intersect (overlap) each other
                for (int j = i + 1; j < rectangles.Count; j++)
                {
                    var rectangleI = rectangles[i];
                    rectangleI.Inflate(margin, margin);
                    var rectangleJ = rectangles[j];
                    rectangleJ.Inflate(margin, margin);

                    if (rectangleI.IntersectsWith(rectangleJ))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first button, in config order, whose rectangle contains the point, or null
        /// if none does. The painting loop draws in reverse so that the first button ends up on
        /// top, which means this match is the topmost visible button.
        /// </summary>
        public static ActionButton FindOperationButton(Graphics graphics, IViewWithActionButtons viewWithActionButtons, Point location)
        {
            ActionButtonsConfig config = viewWithActionButtons.GetActionButtonsConfig();
            CalculateButtonRectangles(graphics, viewWithActionButtons.Rectangle, config, out Dictionary<ActionButton, Rectangle> buttonRectangles);
            return config.Buttons.FirstOrDefault(b => buttonRectangles[b].Contains(location));
        }

        private static Dictionary<ActionButton, Rectangle> GetButtonRectangles(Graphics graphics, Rectangle viewRectangle, IEnumerable<ActionButton> buttons, bool insideRectangle, bool drawText)
        {
            // ToDictionary throws an ArgumentException if the same button appears twice in the
            // sequence.
            return buttons.ToDictionary(b => b, b => GetButtonRectangle(graphics, viewRectangle, b, insideRectangle, drawText));
        }

        /// <summary>
        /// Example: an image-only button is 4 + 16 + 4 = 24 wide. With text measuring 50, it
        /// becomes 24 + 4 + 50 + 4 = 82 wide and stays 24 high.
        /// </summary>
        private static Rectangle GetButtonRectangle(Graphics graphics, Rectangle viewRectangle, ActionButton button, bool insideRectangle, bool drawText)
        {
            var buttonWidth = PADDING + IMAGE_WIDTH + PADDING;

            if (drawText)
            {
                // MeasureString returns a float width, and rounding it up keeps the reserved space
                // from being narrower than the text.
                int textWidth = (int)System.Math.Ceiling(graphics.MeasureString(button.Text, textFont).Width);
                buttonWidth += PADDING + textWidth + PADDING;
            }
            var buttonSize = new Size(buttonWidth, BUTTON_HEIGHT);
            Rectangle rect = DrawUtil.GetRectangle(GetButtonMiddlePoint(viewRectangle, button.Alignment, insideRectangle, buttonSize), buttonSize);
            // Negative coordinates are moved to 0 while the size stays the same. This happens
            // before the overlap and containment checks, so any button shifted here is included in
            // those checks.
            rect.Location = new Point(System.Math.Max(0, rect.Location.X), System.Math.Max(0, rect.Location.Y));
            return rect;
        }

        /// <summary>
        /// Each of the nine ContentAlignment values selects an anchor point on the view, plus
        /// horizontal and vertical signs: -1 for left or top, 0 for centre, +1 for right or bottom.
        /// Any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private static Point GetButtonMiddlePoint(Rectangle viewRectangle, ContentAlignment buttonAlignment, bool insideRectangle, Size buttonSize)
        {
            switch (buttonAlignment)
            {
                case ContentAlignment.TopLeft:
                    return GetButtonMiddlePoint(viewRectangle.GetTopLeft(), -1, -1, insideRectangle, buttonSize);
                case ContentAlignment.TopCenter:
                    return GetButtonMiddlePoint(viewRectangle.GetTopCenter(), 0, -1, insideRectangle, buttonSize);
                case ContentAlignment.TopRight:
                    return GetButtonMiddlePoint(viewRectangle.GetTopRight(), 1, -1, insideRectangle, buttonSize);
                case ContentAlignment.MiddleLeft:
                    return GetButtonMiddlePoint(viewRectangle.GetMiddleLeft(), -1, 0, insideRectangle, buttonSize);
                case ContentAlignment.MiddleCenter:
                    return GetButtonMiddlePoint(viewRectangle.GetMiddlePoint(), 0, 0, insideRectangle, buttonSize);
                case ContentAlignment.MiddleRight:
                    return GetButtonMiddlePoint(viewRectangle.GetMiddleRight(), 1, 0, insideRectangle, buttonSize);
                case ContentAlignment.BottomLeft:
                    return GetButtonMiddlePoint(viewRectangle.GetBottomLeft(), -1, 1, insideRectangle, buttonSize);
                case ContentAlignment.BottomCenter:
                    return GetButtonMiddlePoint(viewRectangle.GetBottomCenter(), 0, 1, insideRectangle, buttonSize);
                case ContentAlignment.BottomRight:
                    return GetButtonMiddlePoint(viewRectangle.GetBottomRight(), 1, 1, insideRectangle, buttonSize);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(buttonAlignment));
            }
        }

        private static Point GetButtonMiddlePoint(Point pointOnRectangle, int hDelta, int vDelta, bool insideRectangle, Size buttonSize)
        {
            // Outside placement moves the point away from the anchor in the sign's direction by
            // half the button size plus PADDING, and inside placement reverses the sign. Example:
            // a 24×24 button at TopRight, with anchor (100,0), gives X = 100 + 1·(12+4) = 116 and
            // Y = 0 − (12+4) = −16 outside, or (84, 16) inside. Odd sizes lose a pixel to integer
            // division.
            return new Point(pointOnRectangle.X + (insideRectangle ? -1 : +1) * hDelta * (buttonSize.Width / 2 + PADDING), pointOnRectangle.Y + (insideRectangle ? -1 : +1) * vDelta * (buttonSize.Height / 2 + PADDING));
        }
    }
}
