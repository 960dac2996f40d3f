/*
 * Creates a job handle from an id, its activity, gating conditions, a status listener and a manual
 * flag.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Conditions;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Jobs.Factories
{
	internal interface IJobFactory
	{
		IJobHandle Create(uint id, IActivityHandle activity, IEnumerable<ICondition> conditions, IJobStatusListener statusListener, bool isManual);
	}
}
