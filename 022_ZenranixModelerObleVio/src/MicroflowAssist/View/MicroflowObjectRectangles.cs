/*
 * Derives three rectangles from an object's bounds for conflict checks: the original, a margin
 * scaled from the center by marginSize, and a padding scaled by minus marginSize.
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
			// Rectangle is a struct, so this is a snapshot; later moves of the object aren't
			// reflected.
			Original = microflowObject.GetRectangle();
			Margin = Original.ScaleFromCenter(new Size(marginSize, marginSize));
			// Padding is computed on first access and then reused.
			padding = new Lazy<Rectangle>(() => Original.ScaleFromCenter(new Size(-marginSize, -marginSize)));
		}

		public Rectangle Original { get; }
		public Rectangle Margin { get; }
		public Rectangle Padding => padding.Value;
		public IMicroflowObject MicroflowObject { get; }
	}
}
