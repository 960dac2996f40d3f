/*
 * Hover highlight for one suggestion point: draws a translucent circle at its location and tells
 * whether another view refers to the same suggestion point.
 */
using System.Drawing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
	internal class HoveredState
	{
		private const int INNER_CIRCLE_SIZE_OUTER = 16;

		private readonly ISuggestionPointView suggestionPointView;

		public HoveredState(ISuggestionPointView suggestionPointView)
		{
			this.suggestionPointView = suggestionPointView;
		}

		public void Draw(Graphics graphics)
		{
			RectangleF boundingBox = ((Point)suggestionPointView.Location).ToRectangleOfSize(INNER_CIRCLE_SIZE_OUTER);
			// Alpha 80 of 255 keeps the circle semi-transparent.
			Color color = Color.FromArgb(80, SuggestionPointViewConstants.ICON_COLOR);
			GraphicsUtil.DrawCircle(graphics, boundingBox, color);
		}

		public bool IsOwnerOf(ISuggestionPointView view)
		{
			// Compares suggestion points, not view instances, so a view recreated for the same
			// point still matches.
			return suggestionPointView.SuggestionPoint.Equals(view.SuggestionPoint);
		}
	}
}
