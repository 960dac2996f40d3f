/*
 * Paints error and warning count badges beside a diagram element, with the warning badge at the
 * anchor and the error badge to its left. Counts come from an active-problems manager resolved
 * once in a static field. Nothing is drawn when both counts are zero. Context-menu items are taken
 * from the common GUI ProblemHighlight.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.DIContainer;
using StyleSheet = Zenranix.Modeler.Core.View.DomainModels.StyleSheet;

namespace Zenranix.Modeler.Core.View
{
    public class ProblemHighlight
    {
        private static readonly Font problemCountFont = StyleSheet.XxsFont;
        private static readonly Brush problemCountTextBrush = new SolidBrush(Colors.White);

        private static readonly Color errorColor = Color.FromArgb(254, 47, 34);
        private static readonly Brush errorCountBackgroundBrush = new SolidBrush(errorColor);
        private static readonly Color warningColor = Color.FromArgb(254, 136, 7);
        private static readonly Brush warningCountBackgroundBrush = new SolidBrush(warningColor);

        /// <summary>
        /// Resolved during static initialization, so the service must already be registered when
        /// this class is first used.
        /// </summary>
        private static readonly IActiveProblemsManager activeProblemsManager = ServiceLocator.Resolve<IActiveProblemsManager>();

        /// <summary>
        /// anchorPoint is a struct copy, so moving it left does not affect the caller. Example:
        /// with the anchor at X 100 and a warning badge 12 wide, the error badge is anchored at 87
        /// (100 - 12 - 1). With no warnings, the error badge uses the original anchor.
        /// </summary>
        public static void PaintProblemCounts(IGraphics graphics, IDocumentObject element, PointF anchorPoint, bool alignCenterX = true)
        {
            int errorCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.Error);
            int warningCount = activeProblemsManager.GetActiveProblemCount(element, ProblemSeverity.Warning);

            if (errorCount == 0 && warningCount == 0)
            {
                return;
            }

            if (warningCount > 0)
            {
                anchorPoint.X -= PaintProblemCount(graphics, anchorPoint, alignCenterX, warningCountBackgroundBrush, warningCount) + 1;
            }

            if (errorCount > 0)
            {
                PaintProblemCount(graphics, anchorPoint, alignCenterX, errorCountBackgroundBrush, errorCount);
            }
        }

        /// <summary>
        /// The badge is a circle whose diameter is the larger of the text's width and height, and
        /// the text is centered in it. The circle's right edge or center sits at the anchor,
        /// depending on alignCenterX. Example: text 9x12 with the anchor at (100,50), centered,
        /// gives a circle at (94,44) of size 12 and text at (95.5,44). Returns the diameter.
        /// </summary>
        private static float PaintProblemCount(IGraphics graphics, PointF anchorPoint, bool alignCenterX, Brush backgroundBrush, int count)
        {
            string countString = string.Format(@"{0}", count);

            SizeF textSize = graphics.MeasureString(countString, problemCountFont);

            float size = Math.Max(textSize.Width, textSize.Height);

            float x = anchorPoint.X - (alignCenterX ? size / 2 : size);
            float y = anchorPoint.Y - size / 2;

            RectangleF rect = new RectangleF(x, y, size, size);

            graphics.FillEllipse(backgroundBrush, rect);

            graphics.DrawString(countString, problemCountFont, problemCountTextBrush, x + (size - textSize.Width) / 2, y + (size - textSize.Height) / 2);

            return size;
        }

        public static IEnumerable<MenuItemModel> GetContextMenuItems(IDocumentObject element)
        {
            return Zenranix.Modeler.Common.GUI.ProblemHighlight.GetContextMenuItems(element);
        }
    }
}
