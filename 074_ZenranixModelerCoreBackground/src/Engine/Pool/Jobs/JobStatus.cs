/*
 * Lifecycle stage of a job. Pending has value zero and is the default.
 */
namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
	public enum JobStatus
	{
		Pending,
		Running,
		Finished
	}
}
