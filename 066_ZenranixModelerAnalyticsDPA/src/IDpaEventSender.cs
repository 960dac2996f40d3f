/*
 * Sends batches of events, builds one event's attributes and exposes the client's in-flight
 * request count.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics.DPA
{
    internal interface IDpaEventSender
    {
        int ActiveRequestCount { get; }

        Task<string> SendEvents(IList<AnalyticsEvent> analyticsEvents);

        Dictionary<string, object> GetAttributes(AnalyticsEvent analyticsEvent);
    }
}
