/*
 * Rule that gates a job on an event of type TEvent by handing its stored predicate, arguments
 * builder and wait descriptor to an ExternalEventCondition.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Activities.Config.Rules
{
	public class ExternalEventSchedulingRule<TEvent, TArguments> : ISchedulingRule
		where TEvent : class
		where TArguments : IActivityArguments
	{
		private readonly Func<TEvent, DateTime, bool> predicate;
		private readonly Func<TEvent, TArguments> argumentsBuilder;
		private readonly Func<TEvent, string> waitDescriptor;
		
		public ExternalEventSchedulingRule(Func<TEvent, DateTime, bool> predicate = null, Func<TEvent, TArguments> argumentsBuilder = null, Func<TEvent, string> waitDescriptor = null)
		{
			this.predicate = predicate;
			this.argumentsBuilder = argumentsBuilder;
			this.waitDescriptor = waitDescriptor;
		}

		/// <summary>
		/// The previous job is ignored. Being an iterator, it creates a new condition each time the
		/// sequence is enumerated, not when the method is called.
		/// </summary>
		public IEnumerable<ICondition> ProduceNextJobConditions(IJob previousJob)
		{
			yield return new ExternalEventCondition<TEvent, TArguments>(
				this.predicate,
				this.argumentsBuilder,
				this.waitDescriptor);
		}

		public bool AutoSchedule => true;
	}
}
