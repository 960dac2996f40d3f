/*
 * Common contract for drawn connectors: rendering, a middle point, distance to a point and a
 * rectangle crossing test.
 */
using System.Drawing;

namespace Zenranix.Modeler.Utility.ArrowRenderer
{
	public interface ILine
	{
		void Draw(Graphics graphics, Pen pen);
		Point GetMiddlePoint();
		float GetDistance(PointF point);
		bool GoesThrough(RectangleF rectangle);

	}
}
