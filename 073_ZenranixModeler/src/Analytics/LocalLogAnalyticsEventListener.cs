/*
 * Writes each analytics event, metadata and details together, to the log as a Json.NET string at
 * Info level. The work is synchronous and an already completed task is returned, so the registry's
 * concurrent await adds nothing for this listener.
 */
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    internal class LocalLogAnalyticsEventListener : IAnalyticsEventListener
    {
        private readonly ILogManager logManager;

        public LocalLogAnalyticsEventListener(ILogManager logManager)
        {
            this.logManager = logManager;
        }

        public Task Notify(AnalyticsEvent analyticsEvent)
        {
            logManager.GetCurrentClassLogger().Log(LogLevel.Info, JsonConvert.SerializeObject(analyticsEvent), null);
            return Task.CompletedTask;
        }
    }
}
