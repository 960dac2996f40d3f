/*
 * Strategy a job can suggest. It returns the conditions for the next job wrapped in an Option.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Scheduling
{
	public interface ISchedulingStrategy
	{
		Option<IEnumerable<ICondition>> ProduceNextJobConditions(IJob previousJob);
	}
}
