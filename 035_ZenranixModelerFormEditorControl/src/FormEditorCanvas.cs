using System;
using System.Drawing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.FormEditorControls
{
	/// <summary>
	/// The scrolling, zooming surface of the form editor: an <see cref="AutoCanvas"/> that can also
	/// scroll a canvas rectangle into view and map one back to view port pixels (for controls placed
	/// on the view port, like the caption text box).
	/// </summary>
	public class FormEditorCanvas : AutoCanvas
	{
		/// <summary>
		/// Scrolls as little as needed to show the rectangle; one larger than the view port shows its
		/// top left corner.
		/// </summary>
		public void EnsureVisible(Rectangle canvasRectangle)
		{
			var bounds = ViewPortBounds;
			int x = bounds.X;
			int y = bounds.Y;
			if (canvasRectangle.Right > bounds.Right)
				x = canvasRectangle.Right - bounds.Width;
			if (canvasRectangle.Left < x)
				x = canvasRectangle.Left;
			if (canvasRectangle.Bottom > bounds.Bottom)
				y = canvasRectangle.Bottom - bounds.Height;
			if (canvasRectangle.Top < y)
				y = canvasRectangle.Top;
			if (x != bounds.X || y != bounds.Y)
				ViewPortPosition = new Point(x, y);
		}

		/// <summary>
		/// The canvas rectangle in view port pixels, by the scroll position and the zoom.
		/// </summary>
		public Rectangle Detransform(Rectangle canvasRectangle)
		{
			var location = Detransform(canvasRectangle.Location);
			return new Rectangle(location, new Size(Scale(canvasRectangle.Width), Scale(canvasRectangle.Height)));
		}

		public Point Detransform(Point canvasPoint)
		{
			var position = ViewPortPosition;
			return new Point(Scale(canvasPoint.X - position.X), Scale(canvasPoint.Y - position.Y));
		}

		private int Scale(int length) => (int)Math.Round(length * ZoomPercentage / 100f);
	}
}
