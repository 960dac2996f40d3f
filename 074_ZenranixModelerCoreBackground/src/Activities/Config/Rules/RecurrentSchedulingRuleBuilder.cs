/*
 * Fluent builder that validates its settings before creating a RecurrentSchedulingRule.
 */
using System;

namespace Zenranix.Modeler.Core.Background.Activities.Config.Rules
{
	public class RecurrentSchedulingRuleBuilder<TArguments> : IRecurrentSchedulingRuleBuilder<TArguments>
		where TArguments : IActivityArguments
	{
		/// <summary>
		/// Nullable so that Build can tell a missing interval apart from a short one.
		/// </summary>
		private TimeSpan? interval;
		private JobTime jobTime;
		private Func<IActivityArguments> argumentsBuilder;

		public RecurrentSchedulingRuleBuilder<TArguments> WithInterval(TimeSpan interval)
		{
			this.interval = interval;
			return this;
		}

		public RecurrentSchedulingRuleBuilder<TArguments> StartIntervalFrom(JobTime time)
		{
			this.jobTime = time;
			return this;
		}

		public RecurrentSchedulingRuleBuilder<TArguments> WithArguments(Func<IActivityArguments> builder)
		{
			this.argumentsBuilder = builder;
			return this;
		}

		/// <summary>
		/// Checks run in this order: missing interval, missing arguments factory, then an interval
		/// under one second. So TimeSpan.Zero and 500 ms both fail on the last check, with the
		/// third message.
		/// </summary>
		public RecurrentSchedulingRule Build()
		{
			if (this.interval == null)
			{
				throw new ArgumentException("RecurrentSchedulingRule, interval required");
			}

			if (this.argumentsBuilder == null)
			{
				throw new ArgumentException("RecurrentSchedulingRule, job arguments required");
			}

			if (this.interval.Value.TotalSeconds < 1)
			{
				throw new ArgumentException("RecurrentSchedulingRule, interval should be 1 second at least");
			}

			return new RecurrentSchedulingRule(this.interval.Value, this.jobTime, this.argumentsBuilder);
		}
	}
}
