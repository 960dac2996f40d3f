/*
 * Sends high-volume analytics events through a factory that adds metadata, then hands them to a
 * listener, and can flush that listener. The public send methods take delegates rather than
 * events, so an exception raised while building events is logged and swallowed instead of reaching
 * the caller. Each event is sent on its own: a null event, a null factory result or an exception
 * is logged and skipped without stopping the rest. Flushing likewise logs errors rather than
 * rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.DPA;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces.Analytics.HighVolume;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    [Service]
    public class HighVolumeAnalyticsManager : IHighVolumeAnalyticsManager
    {
        private readonly IHighVolumeAnalyticsEventFactory analyticsEventFactory;
        private readonly IDPAAnalyticsEventListener dpaAnalyticsEventListener;
        private readonly ILogger logger;

        public HighVolumeAnalyticsManager(
            IHighVolumeAnalyticsEventFactory analyticsEventFactory,
            IDPAAnalyticsEventListener analyticsEventListener,
            ILogManager logManager)
        {
            this.analyticsEventFactory = analyticsEventFactory;
            this.dpaAnalyticsEventListener = analyticsEventListener;
            logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// If the delegate throws, one error is logged and nothing is sent. A null result is logged
        /// as a warning by the private overload.
        /// </summary>
        public void SendEvent(Func<IHighVolumeAnalyticsEvent> getAnalyticsEvent)
        {
            IHighVolumeAnalyticsEvent analyticsEvent;
            try
            {
                analyticsEvent = getAnalyticsEvent();
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.Error, "An error occurred when sending an analytics event.", e);
                return;
            }

            SendEvent(analyticsEvent);
        }

        public void SendEvents(Func<IEnumerable<IHighVolumeAnalyticsEvent>> getAnalyticsEvents)
        {
            IList<IHighVolumeAnalyticsEvent> analyticsEvents;
            try
            {
                // ToList drains the whole sequence inside the try. An exception part-way through
                // enumeration therefore sends none of the events, never a partial batch.
                analyticsEvents = getAnalyticsEvents().ToList();
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.Error, "An error occurred when sending analytics events.", e);
                return;
            }

            // Each event goes through the private overload, which catches its own errors, so one
            // bad event does not stop the others.
            analyticsEvents.ForEach(SendEvent);
        }

        private void SendEvent(IHighVolumeAnalyticsEvent analyticsEvent)
        {
            if (analyticsEvent == null)
            {
                logger.Log(LogLevel.Warning, "Cannot send the analytics event because it does not have a value.");
                return;
            }

            try
            {
                HighVolumeAnalyticsEvent highVolumeEvent = analyticsEventFactory.Create(analyticsEvent);
                if (highVolumeEvent == null)
                {
                    logger.Log(LogLevel.Warning, "Cannot send the analytics event because the factory failed to create the event.");
                    return;
                }

                dpaAnalyticsEventListener.Notify(highVolumeEvent);
            }
            catch (Exception e)
            {
                // analyticsEvent is known to be non-null here, so its runtime type name can go
                // into the message.
                logger.Log(LogLevel.Error, "An error occurred when sending analytics event " + analyticsEvent.GetType().Name + ".", e);
            }
        }

        public async Task FlushEventsAsync()
        {
            Task task = null;
            try
            {
                // Task.WhenAll wraps the flush, so on failure its Exception property carries every
                // inner exception for the catch block to read.
                task = Task.WhenAll(dpaAnalyticsEventListener.FlushAsync());
                await task;
            }
            catch (Exception e)
            {
                // await rethrows only the first inner exception, so flattening task.Exception
                // recovers all of them. If task is null because FlushAsync itself threw, or the
                // task holds no exception, the caught exception is logged instead.
                var aggregateException = task?.Exception?.Flatten();
                if (aggregateException == null)
                {
                    logger.Log(LogLevel.Error, "An error occurred when flushing analytics events.", e);
                }
                else
                {
                    foreach (var exception in aggregateException.InnerExceptions)
                    {
                        logger.Log(LogLevel.Error, "An error occurred when flushing analytics events.", exception);
                    }
                }
            }
        }
    }
}
