/*
 * Contract for the fluent activity configuration builder. Every method returns the concrete
 * ActivityConfigurationBuilder, so calls can chain on to its Build method, which this interface
 * does not declare.
 */
using System;
using Zenranix.Modeler.Core.Background.Activities.Config.Rules;
using Zenranix.Modeler.Core.State;

namespace Zenranix.Modeler.Core.Background.Activities.Config
{
	public interface IActivityConfigurationBuilder<TArguments>
		where TArguments : ActivityArguments
	{
		ActivityConfigurationBuilder<TArguments> ExecuteOnAppOpened(Func<TArguments> argumentsBuilder);
		ActivityConfigurationBuilder<TArguments> RunSilently();
		ActivityConfigurationBuilder<TArguments> DisablePanicNotification();

		/// <summary>
		/// The three scheduling methods are alternatives; the implementation throws on the second
		/// one called.
		/// </summary>
		ActivityConfigurationBuilder<TArguments> MakeRecurrent(
			TimeSpan interval,
			Func<IActivityArguments> argumentsBuilder,
			JobTime startFrom);

		/// <summary>
		/// Here all three delegates must be passed, while TriggeredByProperty lets its wait
		/// descriptor default to null.
		/// </summary>
		ActivityConfigurationBuilder<TArguments> TriggeredBy<TEvent>(
			Func<TEvent, DateTime, bool> predicate,
			Func<TEvent, TArguments> argumentsExtractor,
			Func<TEvent, string> waitDescriptor)
			where TEvent : class;

		ActivityConfigurationBuilder<TArguments> TriggeredByProperty<TProperty>(
			PropertySelector selector,
			Func<TProperty, DateTime, bool> predicate,
			Func<TProperty, DateTime, TArguments> argumentsExtractor,
			Func<TProperty, string> waitDescriptor = null);

		ActivityConfigurationBuilder<TArguments> MutualExclusiveTo<T>()
			where T : IActivity;

		ActivityConfigurationBuilder<TArguments> ForVersionControlAppsOnly();
		ActivityConfigurationBuilder<TArguments> BlockOnProperty(PropertySelector selector, string waitDescription);
	}
}
