/*
 * Holds a microflow object's rectangle, taken once at construction, along with two rectangles
 * derived from it through RectangleUtil.ScaleFromCenter: Margin uses marginSize and Padding uses
 * its negation.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.View
{
    class MicroflowObjectRectangles
    {
        private readonly Lazy<Rectangle> padding;

        public MicroflowObjectRectangles(IMicroflowObject microflowObject, int marginSize)
        {
            MicroflowObject = microflowObject;
            Original = microflowObject.GetRectangle();
            Margin = RectangleUtil.ScaleFromCenter(Original, new Size(marginSize, marginSize));
            // Padding is computed on the first read of the Padding property and then cached by
            // Lazy. It uses the Original rectangle captured above.
            padding = new Lazy<Rectangle>(() =>
                RectangleUtil.ScaleFromCenter(Original, new Size(-marginSize, -marginSize)));
        }

        public Rectangle Original { get; }
        public Rectangle Margin { get; }
        public Rectangle Padding => padding.Value;
        public IMicroflowObject MicroflowObject { get; }
    }
}
