/*
 * Supplies unsigned integer ids for new jobs.
 */
namespace Zenranix.Modeler.Core.Background.Engine.Pool.Lanes
{
	internal interface IJobIdGenerator
	{
		uint GenerateJobId();
	}
}
