using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Reported after a commit succeeds; it carries no fields, so the event name alone is sent.
    /// </summary>
    internal class CommitSuccessfulEvent : IApplicationEvent, IAnalyticsEvent
    {
        public string ApplicationEventType => "COMMIT_SUCCESSFUL";

        // the same name when it is sent as an analytics event
        public string EventType => ApplicationEventType;

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>();
        }
    }
}
