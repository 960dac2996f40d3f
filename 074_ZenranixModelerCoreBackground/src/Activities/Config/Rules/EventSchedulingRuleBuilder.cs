/*
 * Fluent builder for ExternalEventSchedulingRule. OnlyWhen, WithArguments and
 * WithWaitingDescription store delegates in any order, and a later call overwrites an earlier one.
 */
using System;

namespace Zenranix.Modeler.Core.Background.Activities.Config.Rules
{
	public class EventSchedulingRuleBuilder<TEvent, TArguments> : IEventSchedulingRuleBuilder<TEvent, TArguments>
		where TEvent : class
		where TArguments : IActivityArguments
	{
		private Func<TEvent, DateTime, bool> predicate;
		private Func<TEvent, TArguments> extractor;
		private Func<TEvent, string> waitDescriptor;

		public EventSchedulingRuleBuilder<TEvent, TArguments> OnlyWhen(Func<TEvent, DateTime, bool> predicate)
		{
			this.predicate = predicate;
			return this;
		}

		public EventSchedulingRuleBuilder<TEvent, TArguments> WithArguments(Func<TEvent, TArguments> extractor)
		{
			this.extractor = extractor;
			return this;
		}

		public EventSchedulingRuleBuilder<TEvent, TArguments> WithWaitingDescription(Func<TEvent, string> waitDescriptor)
		{
			this.waitDescriptor = waitDescriptor;
			return this;
		}

		/// <summary>
		/// Only the extractor is required. A missing predicate or wait descriptor reaches the rule
		/// as null.
		/// </summary>
		public ExternalEventSchedulingRule<TEvent, TArguments> Build()
		{
			if (this.extractor == null)
			{
				throw new ArgumentException("ExternalEventSchedulingRule, arguments extractor not provided");
			}

			return new ExternalEventSchedulingRule<TEvent, TArguments>(this.predicate, this.extractor, this.waitDescriptor);
		}
	}
}
