/*
 * Receives the job handle whose status changed.
 */
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
	internal interface IJobStatusListener
	{
		void StatusChanged(IJobHandle job);
	}
}
