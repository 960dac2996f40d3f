/*
 * Supplies no session-start analytics event.
 */
using Zenranix.Modeler.Analytics.Creators;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared.Analytics;

[Service]
public class DummySessionStartAnalyticsEventCreator : ISessionStartAnalyticsEventCreator
{
    public IAnalyticsEvent GetAnalyticsEvent()
    {
        // Callers receive null, so any use of the event must handle a missing value.
        return null;
    }
}
