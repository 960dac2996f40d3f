/*
 * Engine-side view of an activity: whether it can be scheduled, running it with arguments and a
 * job context, and producing next-job conditions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.Background.Activities
{
	[RegisterAll]
	internal interface IActivityHandle : IActivity
	{
		bool CanSchedule { get; }
		Task Execute(IActivityArguments arguments, IJobExecutionContext context);
		IEnumerable<ICondition> ProduceNextJobConditions(IJob previousJob);
	}
}
