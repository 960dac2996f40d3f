using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using static Zenranix.Modeler.Microflows.Flows.ArrowRenderer.DrawUtil;

namespace Zenranix.Modeler.Microflows.ArrowRenderer
{
	/// <summary>
	/// Straight connector with a triangular arrow head at its destination.
	/// </summary>
	public class DirectedLine : StraightLine
	{
		private readonly float arrowHeadAngleRadians;

		/// <summary>
		/// Represents a line which has a pointer along it from an origin location to destination location. 
		/// </summary>
		/// <param name="origin">The location where the line originates</param>
		/// <param name="destination">The destination location where the line points to</param>
		/// <param name="closedArrowHead">Specify whether arrow head should be closed or not while painting.</param>
		/// <param name="arrowWidth">Width of the arrow head.</param>
		/// <param name="arrowHeadAngleDegrees">The angle of Arrow head in degrees.</param>
		public DirectedLine(Location origin, Location destination, bool closedArrowHead = true, float arrowWidth = 10f, float arrowHeadAngleDegrees = 30f) : base(origin, destination)
		{
			ArrowWidth = arrowWidth;
			this.arrowHeadAngleRadians = DegreeToRadian(arrowHeadAngleDegrees);
			ClosedArrowHead = closedArrowHead;
		}

		public bool ClosedArrowHead { get; }
		public float ArrowWidth { get; }
		public bool FillArrowHead => true;

		public ((float X, float Y)[] ArrowHeadCoordinates, (float X, float Y) ArrowBaseCoordinates) GetArrowHeadCoordinates() 
		{
			var allCoordinates = new (float X, float Y)[3];
			(float X, float Y) tip = (this.Destination.X, this.Destination.Y);
			allCoordinates[0] = tip;

			var arrowDirection = new Vector(
				this.Destination.X - this.Origin.X,
				this.Destination.Y - this.Origin.Y);
			var arrowPerpendicularDirection = new Vector(-arrowDirection[1], arrowDirection[0]);

			float distance = arrowDirection.Length;
			// The width is divided by the line length so that the unnormalized direction vectors
			// scale to real units; a zero-length line divides by zero.
			float halfArrowWidth = ArrowWidth / (2 * distance);
			// The head height is scaled the same way; for width 10, angle 30 and length 100 the
			// factor is about 0.187, moving the base about 18.7 back from the tip.
			float arrowHeight = ArrowWidth / ((2 * (float) Math.Tan(this.arrowHeadAngleRadians / 2)) * distance);

			(float X, float Y) baseCenter = (allCoordinates[0].X + (-arrowHeight * arrowDirection[0]),
				allCoordinates[0].Y + (-arrowHeight * arrowDirection[1]));
			// The two base corners are offset in opposite directions along the perpendicular, each
			// half the arrow width from the base centre.
			allCoordinates[1] = (baseCenter.X + (halfArrowWidth * arrowPerpendicularDirection[0]),
				baseCenter.Y + (halfArrowWidth * arrowPerpendicularDirection[1]));
			allCoordinates[2] = (baseCenter.X + (-halfArrowWidth * arrowPerpendicularDirection[0]),
				baseCenter.Y + (-halfArrowWidth * arrowPerpendicularDirection[1]));
			
			return (allCoordinates, baseCenter);
		}
		
		/// <summary>
		/// The middle point is measured from the origin to the arrow base, so the head is left out.
		/// </summary>
		protected override Location GetDestinationForMiddlePointCalculation()
		{
			var (_, arrowBaseCoordinates) = GetArrowHeadCoordinates();
			var (x, y) = arrowBaseCoordinates;
			return new Location((int) Math.Round(x), (int) Math.Round(y));
		}
	}
}
