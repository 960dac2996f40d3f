/*
 * Rule that repeats an activity at a fixed interval. Each next job gets a timestamp condition for
 * its earliest time and an arguments condition built from the stored factory.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;

namespace Zenranix.Modeler.Core.Background.Activities.Config.Rules
{
	public class RecurrentSchedulingRule : ISchedulingRule
	{
		private readonly JobTime time;
		private readonly Func<IActivityArguments> argumentsBuilder;

		public RecurrentSchedulingRule(TimeSpan interval, JobTime time, Func<IActivityArguments> argumentsBuilder)
		{
			this.time = time;
			this.argumentsBuilder = argumentsBuilder;
			this.Interval = interval;
		}

		public TimeSpan Interval { get; }

		public bool AutoSchedule => true;

		/// <summary>
		/// With Start and a previous job that has started, the base is that start time. For
		/// example, a job started at 10:00 with a 15-minute interval gives 10:15, even if it is now
		/// 10:20. In every other case the base is the current UTC time.
		/// </summary>
		private DateTime CalculateNextTime(IJob previousJob)
		{
			var utcNow = DateTime.UtcNow;

			if (this.time != JobTime.Start)
			{
				return utcNow.Add(this.Interval);
			}

			if (previousJob is { Started: not null })
			{
				utcNow = previousJob.Started.Value;
			}

			return utcNow.Add(this.Interval);
		}

		public IEnumerable<ICondition> ProduceNextJobConditions(IJob previousJob)
		{
			var nextTime = this.CalculateNextTime(previousJob);

			yield return new TimestampCondition(nextTime);
			yield return new ArgumentsCondition(this.argumentsBuilder);
		}
	}
}
