/*
 * Postpones the next run of an activity after a job that neither succeeded nor was terminated,
 * with a wait that grows per failure. For each such job it returns a time condition at the job's
 * finish time plus the current delay, an arguments condition and the activity's mandatory
 * conditions. The delay is then multiplied by a scale factor for a limited number of failures and
 * stays fixed afterwards. Both the delay and the attempt count persist in the instance across
 * calls.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Engine.Conditions;
using Zenranix.Modeler.Core.Background.Engine.Pool.Jobs;
using Zenranix.Modeler.Core.State;

namespace Zenranix.Modeler.Core.Background.Engine.Pool.Scheduling
{
    public class ThrottlingSchedulingStrategy : ISchedulingStrategy
    {
        private readonly ThrottlingSettings settings;
        private readonly IActivityArguments arguments;
        private readonly IRootContext rootContext;
        private TimeSpan delay;
        /// <summary>
        /// Counts failed jobs seen by this instance; nothing in this class resets it or the delay.
        /// </summary>
        private uint attempt = 0;

        public ThrottlingSchedulingStrategy(ThrottlingSettings settings, IActivityArguments arguments, IRootContext rootContext)
        {
            this.settings = settings;
            this.arguments = arguments;
            this.rootContext = rootContext;
            delay = this.settings.Delay;
        }

        public Option<IEnumerable<ICondition>> ProduceNextJobConditions(IJob previousJob)
        {
            // only throttle when job failed
            if (previousJob.Result is JobResult.Success or JobResult.Termination)
                return Option.None;

            // Built eagerly: the timestamp uses the delay before it is scaled below.
            IEnumerable<ICondition> result = new List<ICondition>(ProduceConditions(previousJob));

            // With Delay 10 s, AttemptsWithScale 2 and factor 2, successive failures wait 10 s,
            // then 20 s, then 40 s for every later failure.
            if (attempt < settings.AttemptsWithScale)
                delay = TimeSpan.FromTicks((long)(delay.Ticks * settings.DelayScaleFactor));

            attempt++;
            return Option.Some(result);
        }

        private IEnumerable<ICondition> ProduceConditions(IJob previousJob)
        {
            // Finished must have a value; a job without a finish time makes .Value throw
            // InvalidOperationException.
            DateTime ts = previousJob.Finished!.Value.Add(delay);
            yield return new TimestampCondition(ts);
            // The lambda returns the arguments given at construction each time the condition reads
            // it.
            yield return new ArgumentsCondition(() => arguments);

            foreach (var condition in previousJob.Activity.MandatoryConditions)
                yield return condition;
        }
    }

    /// <summary>
    /// Holds immutable values for ThrottlingSchedulingStrategy: the starting delay, how many
    /// failures scale it, and the multiplier.
    /// </summary>
    public class ThrottlingSettings
    {
        public TimeSpan Delay { get; }
        public uint AttemptsWithScale { get; }
        public float DelayScaleFactor { get; }

        public ThrottlingSettings(TimeSpan delay, uint attemptsWithScale, float delayScaleFactor)
        {
            Delay = delay;
            AttemptsWithScale = attemptsWithScale;
            DelayScaleFactor = delayScaleFactor;
        }
    }
}
