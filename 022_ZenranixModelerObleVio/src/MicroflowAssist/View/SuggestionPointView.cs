/*
 * Default indicator for a suggestion point. It hit-tests the mouse against a square around
 * Location, draws a circle at Location, and inserts objects at Location through the wrapped
 * suggestion point.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public class SuggestionPointView<T> : ISuggestionPointView where T : ISuggestionPoint
    {
        public Location Location { get; }
        public ISuggestionPoint SuggestionPoint => suggestionPoint;
        /// <summary>
        /// Kept as type T so that subclasses can use members of the specific suggestion point.
        /// </summary>
        protected T suggestionPoint;

        public SuggestionPointView(T suggestionPoint, Location location)
        {
            this.suggestionPoint = suggestionPoint;
            this.Location = location;
        }

        public bool IsHovered(Location mouseLocation)
        {
            // The square of ICON_HOVER_REGION_SIZE is centred on Location. For (100,100) it covers
            // 94 to 105 on each axis, because Rectangle.Contains excludes the right and bottom
            // edges.
            var upperLeftPoint = new Point(Location.X - SuggestionPointViewConstants.ICON_HOVER_REGION_SIZE / 2, Location.Y - SuggestionPointViewConstants.ICON_HOVER_REGION_SIZE / 2);
            var size = new Size(SuggestionPointViewConstants.ICON_HOVER_REGION_SIZE, SuggestionPointViewConstants.ICON_HOVER_REGION_SIZE);
            return new Rectangle(upperLeftPoint, size).Contains(mouseLocation);
        }

        public virtual void Draw(Graphics graphics)
        {
            var circleRectangle = new Point(Location.X, Location.Y).ToRectangleOfSize(SuggestionPointViewConstants.CIRCLE_SIZE);
            graphics.DrawCircle(circleRectangle, SuggestionPointViewConstants.ICON_COLOR);
        }

        public virtual TMfObject InsertMicroflowObject<TMfObject>() where TMfObject : MicroflowObject
        {
            return SuggestionPoint.InsertMicroflowObject<TMfObject>(Location);
        }
    }
}
