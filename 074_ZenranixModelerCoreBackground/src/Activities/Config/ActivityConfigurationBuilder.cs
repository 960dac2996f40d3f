/*
 * Collects an activity's settings through chained calls and turns them into an
 * ActivityConfiguration in Build. Each option method stores a value and returns the same builder.
 * At most one scheduling rule can be set. MakeRecurrent, TriggeredBy and TriggeredByProperty each
 * throw InvalidOperationException if a rule is already present. The root context given to the
 * constructor is used only by property-triggered rules. Options that are never called keep their
 * defaults (false, null or an empty list) when Build runs.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities.Config.Rules;
using Zenranix.Modeler.Core.State;

namespace Zenranix.Modeler.Core.Background.Activities.Config
{
	public class ActivityConfigurationBuilder<TArguments> : IActivityConfigurationBuilder<TArguments>
		where TArguments : ActivityArguments
	{
		/// <summary>
		/// Used only to reject an activity being declared mutually exclusive to itself.
		/// </summary>
		private readonly Type activityType;
		private readonly IRootContext rootContext;
		private readonly List<Type> mutualExclusiveActivityTypes = new ();
		/// <summary>
		/// Selector and wait description pairs, kept in the order added; duplicates are not
		/// filtered.
		/// </summary>
		private readonly List<(PropertySelector, string)> propertiesToBlock = new ();

		/// <summary>
		/// Stays null unless ExecuteOnAppOpened is called.
		/// </summary>
		private Func<TArguments> appOpenedStartArgumentsBuilder;
		private bool runSilently;
		private bool disablePanicNotification;
		/// <summary>
		/// Null until one of the three scheduling methods sets it; each of them checks it first.
		/// </summary>
		private ISchedulingRule schedulingRule;
		private bool forVersionControlAppsOnly;

		public ActivityConfigurationBuilder(Type activityType, IRootContext rootContext)
		{
			this.activityType = activityType;
			this.rootContext = rootContext;
		}

		public ActivityConfigurationBuilder<TArguments> ExecuteOnAppOpened(Func<TArguments> argumentsBuilder)
		{
			this.appOpenedStartArgumentsBuilder = argumentsBuilder;
			return this;
		}

		public ActivityConfigurationBuilder<TArguments> RunSilently()
		{
			this.runSilently = true;
			return this;
		}

		public ActivityConfigurationBuilder<TArguments> DisablePanicNotification()
		{
			this.disablePanicNotification = true;
			return this;
		}

		/// <summary>
		/// The recurrent builder throws ArgumentException from Build if the arguments factory is
		/// null or the interval is under one second. For example, an interval of 500 ms fails
		/// before any rule is stored.
		/// </summary>
		public ActivityConfigurationBuilder<TArguments> MakeRecurrent(TimeSpan interval, Func<IActivityArguments> argumentsBuilder, JobTime startFrom)
		{
			if (this.schedulingRule != null)
			{
				throw new InvalidOperationException("Another scheduling rule has already been specified");
			}

			var builder = new RecurrentSchedulingRuleBuilder<TArguments>()
				.WithInterval(interval)
				.WithArguments(argumentsBuilder)
				.StartIntervalFrom(startFrom);

			this.schedulingRule = builder.Build();
			return this;
		}

		/// <summary>
		/// Build of the event builder throws ArgumentException when argumentsExtractor is null. A
		/// null predicate is passed on unchanged.
		/// </summary>
		public ActivityConfigurationBuilder<TArguments> TriggeredBy<TEvent>(Func<TEvent, DateTime, bool> predicate, Func<TEvent, TArguments> argumentsExtractor, Func<TEvent, string> waitDescriptor)
			where TEvent : class
		{
			if (this.schedulingRule != null)
			{
				throw new InvalidOperationException("Another scheduling rule has already been specified");
			}

			var builder = new EventSchedulingRuleBuilder<TEvent, TArguments>()
				.OnlyWhen(predicate)
				.WithArguments(argumentsExtractor);

			// The wait descriptor is set only when given, so a null one is never forwarded through
			// WithWaitingDescription.
			if (waitDescriptor != null)
			{
				builder.WithWaitingDescription(waitDescriptor);
			}

			this.schedulingRule = builder.Build();
			return this;
		}

		/// <summary>
		/// Creates the rule directly, without a builder, so null delegates are not rejected here.
		/// </summary>
		public ActivityConfigurationBuilder<TArguments> TriggeredByProperty<TProperty>(
			PropertySelector selector,
			Func<TProperty, DateTime, bool> predicate,
			Func<TProperty, DateTime, TArguments> argumentsExtractor,
			Func<TProperty, string> waitDescriptor = null)
		{
			if (this.schedulingRule != null)
			{
				throw new InvalidOperationException("Another scheduling rule has already been specified");
			}

			this.schedulingRule = new RootContextPropertySchedulingRule<TProperty, TArguments>(
				this.rootContext,
				selector,
				predicate,
				argumentsExtractor,
				waitDescriptor);

			return this;
		}

		public ActivityConfigurationBuilder<TArguments> MutualExclusiveTo<T>()
			where T : IActivity
		{
			// Compares exact types. Calling it twice with the same T adds that type twice.
			if (this.activityType == typeof(T))
			{
				throw new ArgumentException("An activity can not be mutual exclusive to itself");
			}

			this.mutualExclusiveActivityTypes.Add(typeof(T));
			return this;
		}

		public ActivityConfigurationBuilder<TArguments> ForVersionControlAppsOnly()
		{
			this.forVersionControlAppsOnly = true;
			return this;
		}

		public ActivityConfigurationBuilder<TArguments> BlockOnProperty(PropertySelector selector, string waitDescription)
		{
			this.propertiesToBlock.Add((selector, waitDescription));
			return this;
		}

		public ActivityConfiguration Build()
		{
			return new ActivityConfiguration(
				this.appOpenedStartArgumentsBuilder,
				this.runSilently,
				this.disablePanicNotification,
				this.forVersionControlAppsOnly,
				this.schedulingRule,
				this.mutualExclusiveActivityTypes,
				this.propertiesToBlock);
		}
	}
}
