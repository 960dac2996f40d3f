/*
 * Engine-side job that adds its arguments, event handling, readiness to start, execution and
 * next-job conditions. OnBlockingJobFound passes it another job found to block it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Events;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs
{
	internal interface IJobHandle : IJob
	{
		IActivityArguments Arguments { get; }

		void OnBlockingJobFound(IJob job);
		void Handle(BackgroundEvent @event);
		bool ReadyToStart { get; }
		Task Execute(IActivityArguments arguments, IJobExecutionContext context);
		IEnumerable<ICondition> ProduceNextJobConditions(IJob previousJob);
	}
}
