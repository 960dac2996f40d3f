/*
 * Condition that releases once the supplied UTC time reaches a stored timestamp, ignoring the
 * event.
 */
using System;
using Zenranix.Modeler.Core.Background.Events;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    internal class TimestampCondition : Condition
    {
        private readonly DateTime utcTimestamp;

        public TimestampCondition(DateTime utcTimestamp)
        {
            this.utcTimestamp = utcTimestamp;
        }

        public override bool Release(BackgroundEvent backgroundEvent, DateTime utcTime)
        {
            // The check is inclusive: a time equal to the timestamp already releases.
            return utcTime >= utcTimestamp;
        }

        public override string WaitDescription => $"{utcTimestamp.ToLocalTime():HH:mm:ss}";
    }
}
