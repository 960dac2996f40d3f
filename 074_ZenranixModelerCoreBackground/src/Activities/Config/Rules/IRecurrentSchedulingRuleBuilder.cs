/*
 * Fluent contract for recurrent rules: the interval, the point the interval is counted from, and
 * the arguments factory.
 */
using System;

namespace Zenranix.Modeler.Core.Background.Activities.Config.Rules
{
	public interface IRecurrentSchedulingRuleBuilder<TArguments>
		where TArguments : IActivityArguments
	{
		RecurrentSchedulingRuleBuilder<TArguments> WithInterval(TimeSpan interval);

		RecurrentSchedulingRuleBuilder<TArguments> StartIntervalFrom(JobTime time);

		RecurrentSchedulingRuleBuilder<TArguments> WithArguments(Func<IActivityArguments> builder);
	}
}
