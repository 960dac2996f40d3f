/*
 * Builds the locker that tracks the given conditions for one job.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Engine.Conditions;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.Factories
{
	public interface IJobLockerFactory
	{
		IJobLocker Create(IJob job, IEnumerable<ICondition> conditions);
	}
}
