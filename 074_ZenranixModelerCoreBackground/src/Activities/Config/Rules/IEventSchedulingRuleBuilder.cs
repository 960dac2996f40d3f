/*
 * Fluent contract for building event-triggered rules. Each method returns the concrete builder so
 * that its Build can follow.
 */
using System;

namespace Zenranix.Modeler.Core.Background.Activities.Config.Rules
{
	public interface IEventSchedulingRuleBuilder<TEvent, TArguments>
		where TEvent : class
		where TArguments : IActivityArguments
	{
		EventSchedulingRuleBuilder<TEvent, TArguments> OnlyWhen(Func<TEvent, DateTime, bool> predicate);

		EventSchedulingRuleBuilder<TEvent, TArguments> WithArguments(Func<TEvent, TArguments> extractor);

		EventSchedulingRuleBuilder<TEvent, TArguments> WithWaitingDescription(Func<TEvent, string> waitDescriptor);
	}
}
