using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.ArrowRenderer
{
	public class StraightLine : ILine
	{
		/// <summary>
		/// Represents a straight line from an origin location to a destination location. 
		/// </summary>
		/// <param name="origin">The location where the line originates</param>
		/// <param name="destination">The destination location where the line points to</param>
		public StraightLine(Location origin, Location destination)  
		{
			this.Origin = origin;
			this.Destination = destination;
		}

		public Location Origin { get; }

		public Location Destination { get; }

		protected virtual Location GetDestinationForMiddlePointCalculation()
		{
			return Destination;
		}
		
		public Location GetMiddlePoint()
		{
			var destination = GetDestinationForMiddlePointCalculation();
			// Integer division truncates, so origin 0 and destination 5 give 2.
			var middlePointX = (Origin.X + destination.X) / 2;
			var middlePointY = (Origin.Y + destination.Y) / 2;
			return new Location(middlePointX, middlePointY);
		}
	}
}
