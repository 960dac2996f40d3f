/*
 * Rule that gates each next job on a property of the root context. Every enumeration yields one
 * RootContextPropertyCondition holding the context, selector, predicate, arguments extractor and
 * wait descriptor. Unlike the event rule it has no builder and makes no null checks; the
 * configuration builder constructs it directly. AutoSchedule is fixed at true.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.State;

namespace Zenranix.Modeler.Core.Background.Activities.Config.Rules
{
	public class RootContextPropertySchedulingRule<TProperty, TArguments> : ISchedulingRule
		where TArguments : IActivityArguments
	{
		private readonly IRootContext rootContext;
		private readonly PropertySelector selector;
		private readonly Func<TProperty, DateTime, bool> predicate;
		private readonly Func<TProperty, DateTime, TArguments> argumentsExtractor;
		private readonly Func<TProperty, string> waitDescriptor;

		public RootContextPropertySchedulingRule(
			IRootContext rootContext,
			PropertySelector selector,
			Func<TProperty, DateTime, bool> predicate,
			Func<TProperty, DateTime, TArguments> argumentsExtractor,
			Func<TProperty, string> waitDescriptor)
		{
			this.rootContext = rootContext;
			this.selector = selector;
			this.predicate = predicate;
			this.argumentsExtractor = argumentsExtractor;
			this.waitDescriptor = waitDescriptor;
		}

		public bool AutoSchedule => true;

		/// <summary>
		/// The previous job is ignored, and the condition is created lazily when the sequence is
		/// enumerated.
		/// </summary>
		public IEnumerable<ICondition> ProduceNextJobConditions(IJob previousJob)
		{
			yield return new RootContextPropertyCondition<TProperty, TArguments>(
				this.rootContext,
				this.selector,
				this.predicate,
				this.argumentsExtractor,
				this.waitDescriptor);
		}
	}
}
