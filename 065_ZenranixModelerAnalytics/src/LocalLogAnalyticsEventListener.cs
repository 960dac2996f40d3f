/*
 * Analytics listener, marked with the Service attribute, that writes each notified event to its
 * class logger as one JSON string at Info level.
 */
namespace Zenranix.Modeler.Analytics
{
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Logging;
    using Newtonsoft.Json;
    using System.Threading.Tasks;

    [Service]
    internal class LocalLogAnalyticsEventListener : IAnalyticsEventListener
    {
        private readonly ILogger logger;
        public LocalLogAnalyticsEventListener(ILogManager logManager)
        {
            logger = logManager.GetCurrentClassLogger();
        }

        public void Notify(AnalyticsEvent analyticsEvent)
        {
            // The whole event object is serialized with Newtonsoft's default settings.
            logger.Log(LogLevel.Info, JsonConvert.SerializeObject(analyticsEvent), null);
        }

        public Task FlushAsync()
        {
            // Each event is logged as soon as it is notified, so flushing has nothing to wait for.
            return Task.CompletedTask;
        }
    }
}
