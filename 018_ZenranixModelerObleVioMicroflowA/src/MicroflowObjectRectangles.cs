/*
 * Holds three rectangles for one microflow object: its own bounds, a Margin scaled from the center
 * by marginSize, and a Padding scaled by the same amount with the opposite sign.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    internal class MicroflowObjectRectangles
    {
        private readonly Lazy<Rectangle> padding;
        public MicroflowObjectRectangles(IMicroflowObject microflowObject, int marginSize)
        {
            MicroflowObject = microflowObject;
            Original = microflowObject.GetRectangle();
            Margin = RectangleUtil.ScaleFromCenter(Original, new Size(marginSize, marginSize));
            // Padding is built lazily, so the negated scaling runs only when Padding is first
            // read, and the result is then reused.
            padding = new Lazy<Rectangle>(() => RectangleUtil.ScaleFromCenter(Original, new Size(-marginSize, -marginSize)));
        }
        public Rectangle Original { get; }
        public Rectangle Margin { get; }
        public Rectangle Padding => padding.Value;
        public IMicroflowObject MicroflowObject { get; }
    }
}
