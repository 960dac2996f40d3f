/*
 * Contract for rules that produce the conditions gating a job from the previous job.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Activities.Config.Rules
{
	public interface ISchedulingRule
	{
		IEnumerable<ICondition> ProduceNextJobConditions(IJob previousJob);
		bool AutoSchedule { get; }
	}
}
