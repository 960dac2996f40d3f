/*
 * Converts application events into analytics events through the factory and hands each result to
 * the injected listeners, and flushes every listener when asked. Both operations catch any
 * exception and log it at error level instead of throwing, so callers of Register and FlushAsync
 * never see a failure from the factory or a listener.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Analytics
{
    [ServiceAttribute]
    public class ApplicationEventRegistry : IApplicationEventRegistry
    {
        private readonly IAnalyticsEventFactory analyticsEventFactory;
        private readonly IEnumerable<IAnalyticsEventListener> analyticsEventListeners;
        private readonly ILogManager logManager;

        public ApplicationEventRegistry(IAnalyticsEventFactory analyticsEventFactory, IEnumerable<IAnalyticsEventListener> analyticsEventListeners, ILogManager logManager)
        {
            this.analyticsEventFactory = analyticsEventFactory;
            this.analyticsEventListeners = analyticsEventListeners;
            this.logManager = logManager;
        }

        public void Register(IApplicationEvent applicationEvent)
        {
            try
            {
                var analyticsEvent = analyticsEventFactory.Create(applicationEvent);
                // A null result from the factory means the event has no analytics form, so it is
                // dropped without notifying any listener.
                if (analyticsEvent != null)
                {
                    analyticsEventListeners.ForEach(listener => listener.Notify(analyticsEvent));
                }
            }
            catch (Exception e)
            {
                LogError("Error while trying to register application event.", e);
            }
        }

        public async Task FlushAsync()
        {
            try
            {
                // All listener flushes are started before any is awaited; Task.WhenAll completes
                // once all finish and rethrows a failure, which is then logged here.
                await Task.WhenAll(analyticsEventListeners.Select(FlushListener));
            }
            catch (Exception e)
            {
                LogError("Error while trying to flush application events.", e);
            }
        }

        private static async Task FlushListener(IAnalyticsEventListener listener)
        {
            await listener.FlushAsync();
        }

        private void LogError(string message, Exception e) =>
            logManager.GetCurrentClassLogger().Log(LogLevel.Error, message, e);
    }
}
