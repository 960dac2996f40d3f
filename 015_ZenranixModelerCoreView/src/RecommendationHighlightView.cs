/*
 * Draws a recommendation count badge on an attribute or entity view when the recommendations
 * manager reports any recommendations for the host's element. It also answers whether a point
 * falls inside the badge. Paint calls SetLocation to choose the anchor and alignment for the host
 * type, then draws the badge and stores its bounds in Rectangle. A hit test therefore uses the
 * bounds from the latest Paint that drew a badge. Hosts other than AttributeView and EntityView
 * make SetLocation throw.
 */
using System;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.Core.View.DomainModels;
using Zenranix.Modeler.Theming;
using StyleSheet = Zenranix.Modeler.Core.View.DomainModels.StyleSheet;

namespace Zenranix.Modeler.Core.View
{
    public class RecommendationHighlightView : IDomainView, IDocumentObjectView
    {
        private readonly IDomainView hostView;
        private readonly IPerformanceBotRecommendationsManager recommendationsManager;
        /// <summary>
        /// anchorPoint and alignCenter are set by SetLocation immediately before each badge is
        /// drawn.
        /// </summary>
        private PointF anchorPoint;
        private bool alignCenter;

        private const int FADING_LAYER_SIZE = 6;
        private const int ENTITY_INDICATOR_X_ADJUSTMENT = 13;
        private const int MARGIN_NEXT_TO_OTHER_INDICATORS = 10;

        public RecommendationHighlightView(IDomainView hostView, IPerformanceBotRecommendationsManager recommendationsManager)
        {
            this.hostView = hostView;
            this.recommendationsManager = recommendationsManager;
        }

        /// <summary>
        /// Returns 0 without touching the location or Rectangle when there are no recommendations.
        /// Otherwise it returns the horizontal space taken by the badge.
        /// </summary>
        public float Paint(IGraphics graphics)
        {
            int recommendationsCount = recommendationsManager.GetRecommendationsCount(hostView.UntypedElement);

            if (recommendationsCount > 0)
            {
                SetLocation();
                return PaintRecommendationCount(graphics, recommendationsCount);
            }

            return 0;
        }

        private RectangleF Rectangle { get; set; }

        /// <summary>
        /// Same circle geometry as the problem badges, plus an outline drawn with the fading-layer
        /// pen. The return value adds spacing by host type. Example: a badge size of 12 returns 22
        /// for an attribute (12 + 10) and 28 for an entity (12 + 10 + 6).
        /// </summary>
        private float PaintRecommendationCount(IGraphics graphics, int count)
        {
            string countString = string.Format(@"{0}", count);

            SizeF textSize = graphics.MeasureString(countString, StyleSheet.RecommendationCountFont);

            float size = Math.Max(textSize.Width, textSize.Height);

            float x = anchorPoint.X - (alignCenter ? size / 2 : size);
            float y = anchorPoint.Y - size / 2;

            Rectangle = new RectangleF(x, y, size, size);

            graphics.FillEllipse(StyleSheet.RecommendationCountBackgroundBrush, Rectangle);

            graphics.DrawString(countString, StyleSheet.RecommendationCountFont, StyleSheet.RecommendationCountTextBrush, x + (size - textSize.Width) / 2, y + (size - textSize.Height) / 2);

            var rect = new RectangleF(x, y, size, size);

            graphics.DrawEllipse(StyleSheet.RecommendationFadingLayer, rect);

            switch (hostView)
            {
                case AttributeView _:
                    return size + MARGIN_NEXT_TO_OTHER_INDICATORS;
                case EntityView _:
                    return size + MARGIN_NEXT_TO_OTHER_INDICATORS + FADING_LAYER_SIZE;
                default:
                    return size;
            }
        }

        /// <summary>
        /// Returns false whenever recommendations are hidden in the editor, even if a badge
        /// rectangle is stored.
        /// </summary>
        public bool IsMouseInsideRecommendationIndicator(PointF location)
        {
            if (!recommendationsManager.ShowRecommendationsInEditor)
                return false;

            return Rectangle.Contains(location);
        }

        /// <summary>
        /// For an attribute, the badge's right edge sits 6 left of the view's middle-right point.
        /// For an entity, the badge is centered 19 (13 + 6) left of the top-right corner. Example:
        /// an entity whose right edge is at X 200 with a 12-wide badge gets a badge spanning 175 to
        /// 187.
        /// </summary>
        private void SetLocation()
        {
            switch (hostView)
            {
                case AttributeView attributeView:
                    alignCenter = false;
                    anchorPoint = attributeView.Rectangle.MiddleRight;
                    anchorPoint.X -= FADING_LAYER_SIZE;
                    break;
                case EntityView entityView:
                    alignCenter = true;
                    anchorPoint = entityView.Rectangle.TopRight;
                    anchorPoint.X -= ENTITY_INDICATOR_X_ADJUSTMENT + FADING_LAYER_SIZE;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public IDocumentObject UntypedElement => hostView.UntypedElement;

        public void Edit()
        {
        }
    }
}
