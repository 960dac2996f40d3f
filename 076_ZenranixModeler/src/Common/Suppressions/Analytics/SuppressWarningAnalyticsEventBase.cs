/*
 * Base for warning-suppression analytics events. Subclasses supply the event type, and the payload
 * defaults to a new empty dictionary.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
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
