/*
 * Read-only shape of the settings gathered by the configuration builder, plus AutoSchedule and
 * CanSchedule, which take no part in the builder.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zenranix.Modeler.Core.Background.Activities.Config.Rules;
using Zenranix.Modeler.Core.State;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.Background.Activities.Config
{
	public interface IActivityConfiguration
	{
		/// <summary>
		/// The builder leaves this null unless ExecuteOnAppOpened was called.
		/// </summary>
		[CanBeNull]
		Func<IActivityArguments> AppOpenedStartArgumentsBuilder { get; }

		bool RunSilently { get; }
		bool DisablePanicNotification { get; }
		bool ForVersionControlAppsOnly { get; }
		ISchedulingRule SchedulingRule { get; }
		IList<Type> MutualExclusiveActivityTypes { get; }
		IList<(PropertySelector propertiesToBlock, string message)> PropertiesToBlock { get; }

		bool AutoSchedule { get; }
		bool CanSchedule(IRootContext rootContext);
	}
}
