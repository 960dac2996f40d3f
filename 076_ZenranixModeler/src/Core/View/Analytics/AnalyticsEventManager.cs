/*
 * Routes analytics events from callers to every injected listener and catches failures at each
 * stage, so analytics errors are logged instead of thrown. Callers pass a delegate rather than a
 * finished event, so building the event also happens inside a try block. The private overload then
 * turns each event into the listener form through the injected factory and hands it to all
 * listeners in order. FlushEventsAsync asks all listeners to flush at the same time and logs each
 * failure separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Core.View.Analytics
{
    [Service]
    public class AnalyticsEventManager : IAnalyticsEventManager
    {
        private readonly IAnalyticsEventFactory analyticsEventFactory;
        private readonly IEnumerable<IAnalyticsEventListener> analyticsEventListeners;
        private readonly ILogger logger;

        public AnalyticsEventManager(
            IAnalyticsEventFactory analyticsEventFactory,
            IEnumerable<IAnalyticsEventListener> analyticsEventListeners,
            ILogManager logManager)
        {
            this.analyticsEventFactory = analyticsEventFactory;
            this.analyticsEventListeners = analyticsEventListeners;
            logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// The delegate is invoked here so that an exception thrown while building the event is
        /// logged rather than passed to the caller. A null result is still passed on, and the
        /// private overload rejects it with a warning.
        /// </summary>
        public void SendEvent(Func<IAnalyticsEvent> getAnalyticsEvent)
        {
            IAnalyticsEvent analyticsEvent;
            try
            {
                analyticsEvent = getAnalyticsEvent.Invoke();
            }
            catch (Exception ex)
            {
                logger.Error("An error occurred when sending an analytics event.", ex);
                return;
            }
            SendEvent(analyticsEvent);
        }

        public void SendEvents(Func<IEnumerable<IAnalyticsEvent>> getAnalyticsEvents)
        {
            IList<IAnalyticsEvent> analyticsEvents;
            try
            {
                // ToList forces a lazy sequence to be enumerated inside the try block, so
                // exceptions thrown during enumeration are caught here and not in the ForEach
                // below.
                analyticsEvents = getAnalyticsEvents.Invoke().ToList();
            }
            catch (Exception ex)
            {
                logger.Error("An error occurred when sending analytics events.", ex);
                return;
            }
            // Each event goes through the private overload on its own, so a null or failing event
            // does not stop the events after it.
            analyticsEvents.ForEach(SendEvent);
        }
        
        private void SendEvent(IAnalyticsEvent analyticsEvent)
        {
            if (analyticsEvent == null)
            {
                logger.Warn("Cannot send the analytics event because it does not have a value.");
                return;
            }

            try
            {
                var listenerEvent = analyticsEventFactory.Create(analyticsEvent);
                if (listenerEvent == null)
                {
                    logger.Warn("Cannot send the analytics event because the factory failed to create the event.");
                    return;
                }
                // Listeners are notified one after another. An exception from one listener ends
                // the loop, so the listeners after it miss this event, and the catch below logs
                // it.
                analyticsEventListeners.ForEach(listener => listener.Notify(listenerEvent));
            }
            catch (Exception ex)
            {
                logger.Error($"An error occurred when sending analytics event {analyticsEvent.GetType().Name}.", ex);
            }
        }

        public async Task FlushEventsAsync()
        {
            Task task = null;
            try
            {
                task = Task.WhenAll(analyticsEventListeners.Select(listener =>
                {
                    // A synchronous throw from FlushAsync is turned into a faulted task. Without
                    // this it would escape WhenAll while it enumerates the query, leaving task
                    // null and losing the other listeners' flushes.
                    try
                    {
                        return listener.FlushAsync();
                    }
                    catch (Exception ex)
                    {
                        return Task.FromException(ex);
                    }
                }));
                await task.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Awaiting rethrows only the first failure, so every failure is read from the
                // WhenAll task's flattened AggregateException and logged. If task is still null,
                // or has no exception, only the caught exception is logged.
                var aggregateException = task?.Exception?.Flatten();
                if (aggregateException == null)
                {
                    logger.Error("An error occurred when flushing analytics events.", ex);
                }
                else
                {
                    foreach (var innerException in aggregateException.InnerExceptions)
                    {
                        logger.Error("An error occurred when flushing analytics events.", innerException);
                    }
                }
            }
        }
    }
}
