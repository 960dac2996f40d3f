/*
 * Models a cubic Bézier curve from two endpoints and two control points, samples it to draw it and
 * to approximate its length, and splits it with de Casteljau subdivision. GetMiddlePoint asks the
 * virtual GetValidSectionOfCurveForMiddlePointCalculation for the part of the curve to measure,
 * which is the whole curve here and can be less in a subclass. It then sums the distances between
 * consecutive samples of that part and walks them to the sample where half the length is passed.
 * Distance and rectangle hit tests evaluate 101 points through PointOnBezier.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenranix.Modeler.Utility.ArrowRenderer
{
	public class CubicBezierCurve : ILine
	{
		/// <summary>
		/// GetBezierCurveNodes uses this many samples, giving 99 segments at a step of 1/99.
		/// GetDistance and GoesThrough loop from 0 to this value inclusive, so they check 101
		/// points at a step of 0.01.
		/// </summary>
		protected const int numberOfBezierCurveNodes = 100;
		public PointF Origin { get; }
		public PointF Destination { get; }
		public PointF ControlPoint1 { get; }
		public PointF ControlPoint2 { get; }

		public CubicBezierCurve(PointF origin, PointF destination, PointF controlPoint1, PointF controlPoint2)
		{
			Origin = origin;
			Destination = destination;
			ControlPoint1 = controlPoint1;
			ControlPoint2 = controlPoint2;
		}

		/// <summary>
		/// Sums the chord lengths between consecutive samples, so the result is a polyline length
		/// that is never above the true arc length.
		/// </summary>
		public float ApproximateLength()
		{
			var distanceDeltas = GetDistanceDeltas();
			return ApproximateLength(distanceDeltas);
		}

		private float ApproximateLength(IEnumerable<float> distanceDeltas)
		{
			return distanceDeltas.Sum();
		}

		/// <summary>
		/// Interpolates each adjacent pair of control points at t, then interpolates those results
		/// twice more; the last point lies on the curve at t. No clamping is done. Example: t = 0.5
		/// with Origin (0,0), ControlPoint1 (0,10), ControlPoint2 (10,10) and Destination (10,0)
		/// gives first-level points (0,5), (5,10) and (10,5), then (2.5,7.5) and (7.5,7.5), and a
		/// split point of (5,7.5).
		/// </summary>
		public (CubicBezierCurve bezier1, CubicBezierCurve bezier2) Split(float t)
		{
			var edgeP1Q1 = new PointF(
					(1f - t) * Origin.X + t * ControlPoint1.X,
					(1f - t) * Origin.Y + t * ControlPoint1.Y);

			var edgeQ1Q2 = new PointF(
					(1f - t) * ControlPoint1.X + t * ControlPoint2.X,
					(1f - t) * ControlPoint1.Y + t * ControlPoint2.Y);

			var edgeQ2P2 = new PointF(
					(1f - t) * ControlPoint2.X + t * Destination.X,
					(1f - t) * ControlPoint2.Y + t * Destination.Y);

			var edgeP1Q1_Q1Q2 = new PointF(
					(1f - t) * edgeP1Q1.X + t * edgeQ1Q2.X,
					(1f - t) * edgeP1Q1.Y + t * edgeQ1Q2.Y);

			var edgeQ1Q2_Q2P2 = new PointF(
					(1f - t) * edgeQ1Q2.X + t * edgeQ2P2.X,
					(1f - t) * edgeQ1Q2.Y + t * edgeQ2P2.Y);

			var middlePoint = new PointF(
					(1f - t) * edgeP1Q1_Q1Q2.X + t * edgeQ1Q2_Q2P2.X,
					(1f - t) * edgeP1Q1_Q1Q2.Y + t * edgeQ1Q2_Q2P2.Y);

			// The constructor takes both endpoints first, so the new split point goes second and
			// the control points follow it.
			var bezierLine1 = new CubicBezierCurve(Origin, middlePoint, edgeP1Q1, edgeP1Q1_Q1Q2);
			var bezierLine2 = new CubicBezierCurve(middlePoint, Destination, edgeQ1Q2_Q2P2, edgeQ2P2);
			return (bezierLine1, bezierLine2);
		}

		/// <summary>
		/// Returns 99 values; entry i is the length from sample i to sample i + 1.
		/// </summary>
		private List<float> GetDistanceDeltas()
		{
			var bezierCurveNodes = GetBezierCurveNodes();
			var distanceDeltas = new List<float>();
			for (var i = 1; i < bezierCurveNodes.Length; ++i)
			{
				distanceDeltas.Add(bezierCurveNodes[i].GetDistance(bezierCurveNodes[i - 1]));
			}
			return distanceDeltas;
		}

		/// <summary>
		/// Evaluates the Bernstein form at t = 0, 1/99, 2/99 and so on, up to 1.
		/// </summary>
		protected PointF[] GetBezierCurveNodes()
		{
			var nodes = new PointF[numberOfBezierCurveNodes];

			var deltaT = 1.0f / (nodes.Length - 1);
			// Starting at -deltaT makes the first increment land on t = 0, so nodes[0] equals
			// Origin.
			var t = -deltaT;
			for (var i = 0; i < nodes.Length; ++i)
			{
				t += deltaT;

				var t2 = t * t;
				var t3 = t2 * t;

				var u = 1.0f - t;
				var u2 = u * u;
				var u3 = u2 * u;

				var xValue =
					u3 * Origin.X +
					3 * t * u2 * ControlPoint1.X +
					3 * t2 * u * ControlPoint2.X +
					t3 * Destination.X;
				var yValue =
					u3 * Origin.Y +
					3 * t * u2 * ControlPoint1.Y +
					3 * t2 * u * ControlPoint2.Y +
					t3 * Destination.Y;

				nodes[i] = new PointF(xValue, yValue);
			}
			return nodes;
		}

		/// <summary>
		/// Keeps a running total of the segment lengths and converts the index of the first segment
		/// that pushes the total past half the length to t by dividing by 100. For example, index
		/// 49 gives t = 0.49. If the total never exceeds half, as on a zero-length curve where
		/// every delta is 0, it returns 0.
		/// </summary>
		private float GetMiddlePointT(List<float> distanceDeltas, float arcLength)
		{
			var halfArcLength = arcLength / 2;
			var offset = 0f;
			var middlePointT = 0f;
			for (var i = 0; i < distanceDeltas.Count; ++i)
			{
				offset += distanceDeltas[i];
				if (offset > halfArcLength)
				{
					middlePointT = i / 100f;
					break;
				}
			}
			return middlePointT;
		}

		/// <summary>
		/// Base behaviour measures the middle point on the whole curve.
		/// </summary>
		protected virtual CubicBezierCurve GetValidSectionOfCurveForMiddlePointCalculation()
		{
			return this;
		}

		/// <summary>
		/// The chosen point is truncated toward zero to integer coordinates.
		/// </summary>
		public Point GetMiddlePoint()
		{
			var bezier = GetValidSectionOfCurveForMiddlePointCalculation();

			var distanceDeltas = bezier.GetDistanceDeltas();
			var arcLength = bezier.ApproximateLength();

			var middlePointT = bezier.GetMiddlePointT(distanceDeltas, arcLength);
			var middlePoint = PointOnBezier(bezier.Origin, bezier.ControlPoint1, bezier.ControlPoint2, bezier.Destination, middlePointT);

			return new Point((int)middlePoint.X, (int)middlePoint.Y);
		}


		private static PointF PointOnBezier(PointF pos1, PointF pos2, PointF pos3, PointF pos4, float t)
		{
			// B(t) = (1-t)^3 * p1 + 3t * (1-t)^2 * p2 + 3t^2 * (1-t) * p3 + t^3 * p4
			return PointUtil.AddPoints(((1 - t) * (1 - t) * (1 - t)).Multiply(pos1),
				   PointUtil.AddPoints((3 * t * (1 - t) * (1 - t)).Multiply(pos2),
				   PointUtil.AddPoints((3 * t * t * (1 - t)).Multiply(pos3),
				   (t * t * t).Multiply(pos4))));
		}

		/// <summary>
		/// DrawCurve fits a cardinal spline through all 100 samples, and Length - 1 segments covers
		/// the full run.
		/// </summary>
		public virtual void Draw(Graphics g, Pen pen)
		{
			var bezierCurveNodes = GetBezierCurveNodes();
			g.DrawCurve(pen, bezierCurveNodes, 0, bezierCurveNodes.Length - 1);
		}

		/// <summary>
		/// Takes the minimum over 101 sampled points. Both points are rounded to integer Points
		/// before Distance.ToPoint, so the result is only as exact as the sample spacing and pixel
		/// rounding allow.
		/// </summary>
		public float GetDistance(PointF point)
		{
			var minimumDistance = float.PositiveInfinity;
			for (var l = 0; l <= numberOfBezierCurveNodes; l++)
			{
				var unit = 1.0f / numberOfBezierCurveNodes;
				var bezierPoint = PointOnBezier(Origin, ControlPoint1, ControlPoint2, Destination, unit*l);
				minimumDistance = Math.Min(minimumDistance, Distance.ToPoint(Point.Round(point), Point.Round(bezierPoint)));
			}
			return minimumDistance;
		}

		/// <summary>
		/// Returns true on the first sample, truncated to int, that the rectangle contains. A
		/// rectangle that lies wholly between two samples is not detected.
		/// </summary>
		public bool GoesThrough(RectangleF rect)
		{
			for (var l = 0; l <= numberOfBezierCurveNodes; l++)
			{
				var unit = 1.0f / numberOfBezierCurveNodes;
				var bezierPoint = PointOnBezier(Origin, ControlPoint1, ControlPoint2, Destination, unit * l);
				if (rect.Contains(new Point((int)bezierPoint.X, (int)bezierPoint.Y)))
					return true;
			}
			return false;
		}
	}
}
