using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    /// <summary>
    /// Base for the analytics failure events (commit, finish-commit, merge, update, rebase): the
    /// subclass gives the event type and the reason is the only field sent.
    /// </summary>
    internal abstract class FailedOperationEvent : IAnalyticsEvent
    {
        protected FailedOperationEvent(string reason, string eventType)
        {
            EventType = eventType;
            Reason = reason;
        }

        public string EventType { get; }

        public string Reason { get; }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {"reason", Reason}
            };
        }
    }
}
