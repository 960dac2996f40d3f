/*
 * Draws a count badge for the performance recommendations of a document object, and tests whether
 * a mouse point falls on that badge. Painting moves the anchor up and left by fixed adjustments,
 * fills a circle with the count, and strokes a wide translucent ring around it.
 * PaintRecommendationCounts returns a Size built from these adjustments, even when nothing is
 * drawn. The hit test repeats the same geometry without drawing, so it only matches the painted
 * badge if it gets the same font, anchor and alignment.
 */
using System;
using System.Drawing;

using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common.GUI {
	public static class RecommendationHighlight {
		private static readonly Font recommendationCountFont = StyleSheet.SmallFont;
		private static readonly Brush recommendationCountTextBrush = new SolidBrush(Color.White);

		private static readonly Color recommendationColor = StyleSheet.StaticAssistRecommendationColor;
		private static readonly Brush recommendationCountBackgroundBrush = new SolidBrush(recommendationColor);

		private static readonly Color fadingLayerColor = StyleSheet.StaticAssistRecommendationFadingLayerColor;
		/// <summary>
		/// A pen of width 8 is centered on the circle's outline, so the ring reaches about 4 pixels
		/// beyond the filled circle.
		/// </summary>
		private static readonly Pen fadingLayerPen = new Pen(fadingLayerColor, 8.0f);

		private static readonly IPerformanceBotRecommendationsManager recommendationsManager = ServiceLocator.Resolve<IPerformanceBotRecommendationsManager>();

		private const int FADING_LAYER_OFFSET = 1; //pixels
		private const int FADING_LAYER_SIZE = 8; //pixels
		private const int INDICATOR_X_ADJUSTMENT = 13; //pixels
		private const int INDICATOR_Y_ADJUSTMENT = 6; //pixels

		public static Size PaintRecommendationCounts(Graphics graphics, IDocumentObject element, Point anchorPoint, bool alignCenterX, Font overrideFont = null) {

			var recommendationCount = recommendationsManager.GetRecommendationsCount(element);
			if (recommendationCount == 0) {
				// With no recommendations, nothing is drawn, but the size of the fixed adjustments
				// (13 by 6) is still returned.
				return new Size(INDICATOR_X_ADJUSTMENT, INDICATOR_Y_ADJUSTMENT);
			}

			int x = anchorPoint.X;
			int y = anchorPoint.Y;
			Font font = overrideFont ?? recommendationCountFont;

			return PaintRecommendationCount(graphics, font, x, y, alignCenterX, recommendationCountBackgroundBrush, recommendationCount);
		}

		private static Size PaintRecommendationCount(Graphics graphics, Font font, int right, int centerY, bool alignCenterX, Brush backgroundBrush, int count) {
			// The anchor is shifted before measuring. For example, an anchor of (100, 50) becomes
			// right=87 and centerY=44.
			right -= INDICATOR_X_ADJUSTMENT;
			centerY -= INDICATOR_Y_ADJUSTMENT;
			string countText = $"{count}";
			SizeF size = graphics.MeasureString(countText, font);
			int indicatorSquareSize = (int)Math.Max(size.Width, size.Height) + 1;
			// Continuing the example with a diameter of 14 and no center alignment, x=73 and y=37.
			int x = right - (alignCenterX ? indicatorSquareSize / 2 : indicatorSquareSize);
			int y = centerY - indicatorSquareSize / 2;
			Rectangle bounds = new Rectangle(x, y, indicatorSquareSize, indicatorSquareSize);
			graphics.FillEllipse(backgroundBrush, bounds);

			graphics.DrawString(countText, font, recommendationCountTextBrush, x + (indicatorSquareSize - size.Width) / 2 + 1, y + (indicatorSquareSize - size.Height) / 2 + 1);

			// Draw a transparent part over the indicator to increase its clickable area
			var fadingLayerBounds = new RectangleF(x, y, indicatorSquareSize, indicatorSquareSize);
			// The ring is drawn after the count text and over it, using the translucent
			// fading-layer pen.
			graphics.DrawEllipse(fadingLayerPen, fadingLayerBounds);

			// return the width and the height of the recommendation indicator 
			return new Size(indicatorSquareSize + FADING_LAYER_OFFSET + INDICATOR_X_ADJUSTMENT, INDICATOR_Y_ADJUSTMENT);
		}

		public static bool IsMouseInsideRecommendationIndicator(Point mouse, Graphics graphics, IDocumentObject element, Point anchorPoint, bool alignCenterX, Font overrideFont = null) {
			var recommendationCount = recommendationsManager.GetRecommendationsCount(element);
			if (recommendationCount == 0) {
				return false;
			}
			// This computes the badge rectangle without painting anything. With a zero count, it
			// returns false right away, just as painting skips the badge.
			Rectangle problemRect = PaintProblemRectangle(graphics, overrideFont ?? recommendationCountFont, anchorPoint.X, anchorPoint.Y, alignCenterX, recommendationCount);
			return problemRect.Contains(mouse);
		}

		private static Rectangle PaintProblemRectangle(Graphics graphics, Font font, int right, int centerY, bool alignCenterX, int count) {
			right -= INDICATOR_X_ADJUSTMENT;
			centerY -= INDICATOR_Y_ADJUSTMENT;
			string countText = $"{count}";
			SizeF size = graphics.MeasureString(countText, font);
			// The diameter is one FADING_LAYER_OFFSET larger than the painted circle, so a
			// 14-pixel badge is tested as a 15-pixel square.
			int diameter = (int)Math.Max(size.Width, size.Height) + 1 + FADING_LAYER_OFFSET;
			int x = right - (alignCenterX ? diameter / 2 : diameter);
			int y = centerY - diameter / 2;
			return new Rectangle(x, y, diameter, diameter);
		}
	}
}
