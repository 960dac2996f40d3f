/*
 * Shared base for the suppression analytics events: subclasses must supply an event type, and they
 * send an empty payload unless they override ToDictionary.
 */
using Zenranix.Modeler.Analytics.Events;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    internal abstract class SuppressWarningAnalyticsEventBase : IAnalyticsEvent
    {
        public abstract string EventType { get; }

        public virtual Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }
}
