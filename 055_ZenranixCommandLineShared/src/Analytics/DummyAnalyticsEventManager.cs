/*
 * Accepts analytics events and drops them; the delegates that build the events are never called,
 * so no event is ever created.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared.Analytics;

[Service]
public class DummyAnalyticsEventManager : IAnalyticsEventManager
{
    public void SendEvent(Func<IAnalyticsEvent> getAnalyticsEvent)
    {
    }

    public void SendEvents(Func<IEnumerable<IAnalyticsEvent>> getAnalyticsEvents)
    {
    }

    public Task FlushEventsAsync()
    {
        // Already completed, so awaiting a flush finishes at once.
        return Task.CompletedTask;
    }
}
