/*
 * Listener marked with the Service attribute that discards every notified event and whose flush
 * completes at once.
 */
namespace Zenranix.Modeler.Analytics
{
    using Zenranix.Modeler.Utility;
    using System.Threading.Tasks;

    [Service]
    internal class TraceAnalyticsEventListener : IAnalyticsEventListener
    {
        public void Notify(AnalyticsEvent analyticsEvent)
        {
        }

        public Task FlushAsync()
        {
            return Task.CompletedTask;
        }
    }
}
