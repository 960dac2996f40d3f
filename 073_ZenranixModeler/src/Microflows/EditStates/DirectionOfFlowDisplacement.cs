using System;

namespace Zenranix.Modeler.Microflows.EditStates
{
	/// <summary>
	/// A displacement strategy that moves an object towards the orientation of a flow
	/// </summary>
	internal class DirectionOfFlowDisplacement : IDisplacementStrategy
	{
		public Displacement GetDisplacement(IMicroflowObject movingObject, IMicroflowObject overlappingObject, SequenceFlow flow = null)
		{
			if (flow == null) { return Displacement.None; }

			var origin = flow.Origin.GetMiddlePoint();
			var destination = flow.Destination.GetMiddlePoint();
			// A vertical flow has no slope, so it gets the largest value and always yields
			// vertical displacement.
			var slope = float.MaxValue;
			if (origin.X != destination.X)
			{
				slope = (origin.Y - (float)destination.Y) / (origin.X - (float)destination.X);
			}

			// Flows steeper than 45 degrees push vertically, others horizontally. An exact 45
			// degree flow (slope 1) pushes horizontally.
			return (Math.Abs(slope) > 1 ? Displacement.Vertically : Displacement.Horizontally);
		}
	}
}
