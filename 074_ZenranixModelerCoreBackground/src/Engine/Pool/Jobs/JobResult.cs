/*
 * Outcome of a job. None has value zero and is the default.
 */
namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
	public enum JobResult
	{
		None,
		Success,
		Failure,
		Panic,
		Termination
	}
}
