/*
 * Analytics event that records a commit was started and where from; it reports type
 * COMMIT_INITIATED and puts the source's string form under the key "source".
 */
using System.Collections.Generic;

using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.VersionControl.AnalyticsEvents;

internal class CommitInitiatedEvent : IAnalyticsEvent
{
    public CommitInitiatedEvent(RevOperationSource source)
    {
        Source = source;
    }

    public string EventType => "COMMIT_INITIATED";
    public RevOperationSource Source { get; }

    public Dictionary<string, string> ToDictionary()
    {
        return new Dictionary<string, string>
        {
            { "source", Source.ToString() }
        };
    }
}
