/*
 * Creates a lane for one activity using the given id generator.
 */
using Zenranix.Modeler.Core.Background.Activities;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Lanes
{
	internal interface IJobPoolLaneFactory
	{
		IJobPoolLane Create(IActivityHandle activity, IJobIdGenerator jobIdGenerator);
	}
}
