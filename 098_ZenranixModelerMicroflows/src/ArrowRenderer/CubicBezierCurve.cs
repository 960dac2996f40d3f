using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Flows.ArrowRenderer;

namespace Zenranix.Modeler.Microflows.ArrowRenderer
{
	/// <summary>
	/// Cubic Bezier connector whose midpoint is measured along the curve, leaving out the part
	/// covered by the arrow head.
	/// </summary>
	public class CubicBezierCurve : ILine
	{
		/// <summary>
		/// Sampling 100 nodes gives 99 chord segments; more nodes trade speed for a closer length
		/// estimate.
		/// </summary>
		private const int numberOfBezierCurveNodes = 100;
		private readonly float arrowWidth;
		private readonly float arrowHeadAngleRadians;
		private readonly (float X, float Y) origin;
		private readonly (float X, float Y) destination;
		private readonly (float X, float Y) controlPoint1;
		private readonly (float X, float Y) controlPoint2;

		public CubicBezierCurve(Location origin, Location destination, Location controlPoint1, Location controlPoint2, float arrowWidth, float arrowHeadAngleDegrees) : this(new ValueTuple<float, float>(origin.X, origin.Y), new ValueTuple<float, float>(destination.X, destination.Y), new ValueTuple<float, float>(controlPoint1.X, controlPoint1.Y), new ValueTuple<float, float>(controlPoint2.X, controlPoint2.Y))
		{
			this.arrowWidth = arrowWidth;
			this.arrowHeadAngleRadians = DrawUtil.DegreeToRadian(arrowHeadAngleDegrees);
		}

		/// <summary>
		/// Curves made by Split use this constructor, so their arrow width and angle stay zero;
		/// they are only used for length and node sampling.
		/// </summary>
		private CubicBezierCurve((float X, float Y) origin, (float X, float Y) destination, (float X, float Y) controlPoint1, (float X, float Y) controlPoint2)
		{
			this.origin = origin;
			this.destination = destination;
			this.controlPoint1 = controlPoint1;
			this.controlPoint2 = controlPoint2;
		}

		/// <returns>Middle point of bezier curve</returns>
		/// <remarks>
		/// Determine middle point of bezier curve by composing a polyline of nodes of equal distance in t.
		/// t is a parameter that varies from [0, 1] considering via composition of covered linear distance the middle point of the curve by adding the distances and dividing by two.
		/// Example: 
		/// 			distanceDeltas[0] = 1
		/// 			distanceDeltas[1] = 1
		/// 			distanceDeltas[2] = 1
		/// 			distanceDeltas[3] = 1
		/// 			distanceDeltas[4] = 1
		/// 			distanceDeltas[5] = 1
		/// 			distanceDeltas[6] = 1
		/// 			distanceDeltas[7] = 1
		/// 			distanceDeltas[8] = 1
		/// 			distanceDeltas[9] = 1
		/// 			distanceDeltas[10] = 1
		/// 			distanceDeltas[11] = 1
		/// 			distanceDeltas[12] = 1
		/// 			distanceDeltas[13] = 1
		/// 			distanceDeltas[14] = 1
		/// 			distanceDeltas[15] = 1
		/// 			distanceDeltas[16] = 1
		/// 			distanceDeltas[17] = 1
		///				distanceDeltas[18] = 1 < arcLength / 2
		/// 			distanceDeltas[19] = 1
		/// 			total = 19 > arcLength / 2 = 18.5
		/// 			t = 19 / 100 = 0.19 
		/// </remarks>
		public Location GetMiddlePoint()
		{
			CubicBezierCurve validCurve = GetValidSectionOfCurveForMiddlePointCalculation();
			List<float> distanceDeltas = validCurve.GetDistanceDeltas();
			float arcLength = validCurve.ApproximateLength();
			float middlePointT = GetMiddlePointT(distanceDeltas, arcLength);
			var (x, y) = validCurve.GetBezierCurveNode(middlePointT);
			return new Location((int) Math.Round(x), (int) Math.Round(y));
		}

		private float GetArrowHeadHeight()
		{
			// The height of an isosceles head is half its width divided by tan of half its apex
			// angle; width 10 and angle 30 degrees give 5 / tan(15°), about 18.7.
			return arrowWidth / (2 * (float) Math.Tan(arrowHeadAngleRadians / 2));
		}

		/// <summary>
		/// Approximate the length of the bezier curve by composing a polyline of nodes of equal distance in t.
		/// </summary>
		/// <remarks>
		/// t is a parameter that varies from [0, 1] considering via composition of covered linear distance the actual length of the curve by adding the distances.
		/// Keep in mind that this method is just an approximation so there would be a difference between the actual value and the approximated length.
		/// </remarks>
		private float ApproximateLength()
		{
			return ApproximateLength(GetDistanceDeltas());
		}

		private static float ApproximateLength(IEnumerable<float> distanceDeltas)
		{
			return distanceDeltas.Sum();
		}
		
		private (CubicBezierCurve left, CubicBezierCurve right) Split(float t)
		{
			// This is de Casteljau subdivision: the three first-level points, then two, then the
			// point on the curve at t.
			var midNode1 = ((1.0f - t) * origin.X + t * controlPoint1.X, (1.0f - t) * origin.Y + t * controlPoint1.Y);
			var midNode2 = ((1.0f - t) * controlPoint1.X + t * controlPoint2.X, (1.0f - t) * controlPoint1.Y + t * controlPoint2.Y);
			var midNode3 = ((1.0f - t) * controlPoint2.X + t * destination.X, (1.0f - t) * controlPoint2.Y + t * destination.Y);
			var midNode4 = ((1.0f - t) * midNode1.Item1 + t * midNode2.Item1, (1.0f - t) * midNode1.Item2 + t * midNode2.Item2);
			var midNode5 = ((1.0f - t) * midNode2.Item1 + t * midNode3.Item1, (1.0f - t) * midNode2.Item2 + t * midNode3.Item2);
			var midNode6 = ((1.0f - t) * midNode4.Item1 + t * midNode5.Item1, (1.0f - t) * midNode4.Item2 + t * midNode5.Item2);
			// The left half runs from the origin to the split point and the right half from there
			// to the destination, so together they trace the original curve.
			return (new CubicBezierCurve(origin: origin, destination: midNode6, controlPoint1: midNode1, controlPoint2: midNode4), new CubicBezierCurve(origin: midNode6, destination: destination, controlPoint1: midNode5, controlPoint2: midNode3));
		}

		private List<float> GetDistanceDeltas()
		{
			var nodes = GetBezierCurveNodes();
			var distanceDeltas = new List<float>();
			for (int x = 1; x < nodes.Length; x++)
			{
				distanceDeltas.Add(Distance(nodes[x], nodes[x - 1]));
			}
			return distanceDeltas;
		}

		private static float Distance((float X, float Y) left, (float X, float Y) right)
		{
			return (float) Math.Sqrt((left.X - right.X) * (left.X - right.X) + (left.Y - right.Y) * (left.Y - right.Y));
		}
		
		private (float X, float Y) GetBezierCurveNode(float t)
		{
			float t1 = (1.0f - t) * (1.0f - t) * (1.0f - t);
			float t2 = 3.0f * (1.0f - t) * (1.0f - t) * t;
			float t3 = 3.0f * (1.0f - t) * t * t;
			float t4 = t * t * t;
			float x = origin.X * t1 + controlPoint1.X * t2 + controlPoint2.X * t3 + destination.X * t4;
			float y = origin.Y * t1 + controlPoint1.Y * t2 + controlPoint2.Y * t3 + destination.Y * t4;
			return (x, y);
		}

		private (float X, float Y)[] GetBezierCurveNodes()
		{
			var nodes = new (float, float) [numberOfBezierCurveNodes];
			// Dividing by Length - 1 makes the last node land at t = 1, so 100 nodes step by 1/99.
			float deltaT = 1f / (nodes.Length - 1);
			float t = -deltaT;
			for (int i = 0; i < nodes.Length; i++)
			{
				t += deltaT;
				nodes[i] = GetBezierCurveNode(t);
			}
			return nodes;
		}
		
		private static float GetMiddlePointT(List<float> distanceDeltas, float arcLength)
		{
			// Doubles are used so that comparing the running float total against half the length
			// does not lose precision.
			double distanceMiddlePoint = arcLength / 2d;
			float total = 0f;
			float middlePointT = 0f;
			for (int x = 0; x < distanceDeltas.Count; x++)
			{
				total += distanceDeltas[x];
				if (total <= distanceMiddlePoint)
					continue;
				// The index is divided by 100 rather than 99, so the t returned sits slightly
				// before the sample where half the length is passed.
				middlePointT = (float) x / numberOfBezierCurveNodes;
				break;
			}

			// If the total never goes past half the length, for example on a zero-length curve, t
			// stays 0 and the result is the origin.
			return middlePointT;
		}
		
		private CubicBezierCurve GetValidSectionOfCurveForMiddlePointCalculation()
		{
			// The midpoint is taken on the part before the arrow base, so it stays centred on the
			// visible line and not under the head.
			var bezierLine = GetBezierCurveNodes();
			float arrowHeadHeight = GetArrowHeadHeight();
			int nearestNodeToArrowBase = GetNearestBezierNodeToArrowBase(bezierLine, arrowHeadHeight);
			float t = nearestNodeToArrowBase / (float) numberOfBezierCurveNodes;
			(CubicBezierCurve leftSplitCurve, var rightSplitCurve) = Split(t);
			return leftSplitCurve;
		}
		
		/// <summary>
		/// Examines the bezier curve nodes to find the one closest to the arrow base.
		/// Examines until the node to destination distance is larger than the arrow height.
		/// </summary>
		private int GetNearestBezierNodeToArrowBase((float X, float Y)[] bezierLine, float arrowHeadHeight)
		{
			// Scanning starts next to the destination and walks back while nodes get closer to one
			// arrow height away, stopping at the first one that gets worse.
			float minDistanceToArrowBase = arrowHeadHeight;
			// If no node improves on the arrow height, the second-to-last node is used.
			int bezierLineIndex = bezierLine.Length - 2;
			for (int i = bezierLine.Length - 2; i >= 1; i--)
			{
				float nodeToDestinationDistance = Distance(bezierLine[i], destination);
				float distanceDifferenceFromArrowBase = Math.Abs(arrowHeadHeight - nodeToDestinationDistance);
				if (distanceDifferenceFromArrowBase > minDistanceToArrowBase)
					break;
				
				minDistanceToArrowBase = distanceDifferenceFromArrowBase;
				bezierLineIndex = i;
			}
			return bezierLineIndex;
		}
	}
}
