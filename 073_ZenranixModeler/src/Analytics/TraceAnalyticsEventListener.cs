/*
 * Listener that returns an already completed task and does nothing with the event.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    internal class TraceAnalyticsEventListener : IAnalyticsEventListener
    {
        public Task Notify(AnalyticsEvent analyticsEvent)
        {
            return Task.CompletedTask;
        }
    }
}
