/*
 * Starts a job's work with a job manager, arguments and a manual flag; can terminate it; exposes
 * its task.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Core.Background.Activities;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
	internal interface IJobExecutionContainer
	{
		Task Start(IJobManager jobManager, IActivityArguments arguments, bool isManualJob);
		Task Terminate();

		Task Task { get; }
	}
}
