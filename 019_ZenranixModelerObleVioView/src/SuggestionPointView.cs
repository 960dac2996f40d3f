/*
 * Draws a suggestion point as a small circle and detects when the mouse hovers over it. It also
 * inserts a microflow object at the view's location by delegating to the wrapped suggestion point.
 * The shared sizes and colour sit in SuggestionPointViewConstants.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
    public class SuggestionPointView<T> : ISuggestionPointView
        where T : ISuggestionPoint
    {
        /// <summary>
        /// Protected and typed as T so subclasses can reach the concrete suggestion point type.
        /// </summary>
        protected T suggestionPoint;

        public Location Location { get; }

        public ISuggestionPoint SuggestionPoint => suggestionPoint;

        public SuggestionPointView(T suggestionPoint, Location location)
        {
            this.suggestionPoint = suggestionPoint;
            Location = location;
        }

        /// <summary>
        /// The hover region is a square ICON_HOVER_REGION_SIZE wide, centred on Location. For
        /// example, a point at (100,100) gives a rectangle starting at (85,85) that is 30 by 30.
        /// Rectangle.Contains counts the left and top edges but not the right and bottom ones.
        /// </summary>
        public bool IsHovered(Location mouseLocation)
        {
            var startLocation = new Point(
                Location.X - SuggestionPointViewConstants.ICON_HOVER_REGION_SIZE / 2,
                Location.Y - SuggestionPointViewConstants.ICON_HOVER_REGION_SIZE / 2);

            var size = new Size(
                SuggestionPointViewConstants.ICON_HOVER_REGION_SIZE,
                SuggestionPointViewConstants.ICON_HOVER_REGION_SIZE);

            var rectangle = new Rectangle(startLocation, size);

            return rectangle.Contains(mouseLocation);
        }

        public virtual void Draw(Graphics graphics)
        {
            // The drawn circle is CIRCLE_SIZE across, which is smaller than the 30-unit hover
            // region, so the pointer only needs to come near it.
            var suggestionPointViewLocation = Location.ToPoint().ToRectangleOfSize(SuggestionPointViewConstants.CIRCLE_SIZE);

            graphics.DrawCircle(suggestionPointViewLocation, SuggestionPointViewConstants.ICON_COLOR);
        }

        public virtual TMfObject InsertMicroflowObject<TMfObject>() where TMfObject : MicroflowObject
        {
            // The object is placed at this view's Location, which may differ from the raw point
            // after conflict adjustment.
            return SuggestionPoint.InsertMicroflowObject<TMfObject>(Location);
        }
    }

    public class SuggestionPointViewConstants
    {
        /// <summary>
        /// The hover square is larger than the drawn circle so the small icon is easier to hit.
        /// </summary>
        public const int ICON_HOVER_REGION_SIZE = 30;

        public const int CIRCLE_SIZE = 10;

        public static readonly Color ICON_COLOR = ColorTranslator.FromHtml("#0595DB");
    }
}
