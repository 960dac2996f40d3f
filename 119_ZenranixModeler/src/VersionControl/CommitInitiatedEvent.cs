/*
 * Reports a started commit together with where it was started from. The same name serves as both
 * the application event type and the analytics event type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl
{
    internal class CommitInitiatedEvent : IApplicationEvent, IAnalyticsEvent
    {
        public string ApplicationEventType => "COMMIT_INITIATED";

        // the same name when it is sent as an analytics event
        public string EventType => ApplicationEventType;

        public CommitInitiatedEvent(RevOperationSource source)
        {
            Source = source;
        }

        public RevOperationSource Source { get; }

        /// <summary>
        /// The source enum is written under "source" as its member name.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string> { { "source", Source.ToString() } };
        }
    }
}
