/*
 * Routes analytics events to the registered listeners and flushes them, logging failures instead
 * of passing them to callers. The public SendEvent and SendEvents take delegates, so building the
 * events also runs inside a try block. Each event that is built goes through the private
 * SendEvent, which converts it with the factory and then notifies the listeners one by one.
 * FlushEventsAsync starts a flush on every listener and logs each failure separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Analytics
{
    [Service]
    public class AnalyticsEventManager : IAnalyticsEventManager
    {
        private readonly IAnalyticsEventFactory analyticsEventFactory;
        private readonly IEnumerable<IAnalyticsEventListener> analyticsEventListeners;
        private readonly ILogger logger;

        public AnalyticsEventManager([NotNull] IAnalyticsEventFactory analyticsEventFactory,
            [NotNull] IEnumerable<IAnalyticsEventListener> analyticsEventListeners,
            ILogManager logManager)
        {
            this.analyticsEventFactory = analyticsEventFactory;
            this.analyticsEventListeners = analyticsEventListeners;
            logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Calls the delegate inside a try, so an exception while building the event is logged at
        /// Error level and the event is dropped. A null result is handled by the private overload.
        /// </summary>
        public void SendEvent(Func<IAnalyticsEvent> getAnalyticsEvent)
        {
            IAnalyticsEvent analyticsEvent;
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

        public void SendEvents(Func<IEnumerable<IAnalyticsEvent>> getAnalyticsEvents)
        {
            IList<IAnalyticsEvent> analyticsEvents;
            try
            {
                // ToList forces the whole sequence here. If a lazily built sequence throws partway
                // through, the exception is caught and none of its events are sent, so no partial
                // batch goes out.
                analyticsEvents = getAnalyticsEvents().ToList();
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.Error, "An error occurred when sending analytics events.", e);
                return;
            }

            // Each event goes through its own guarded send, so one failing event does not stop the
            // rest.
            analyticsEvents.ForEach(SendEvent);
        }

        /// <summary>
        /// Null events and null factory results are logged as warnings and skipped.
        /// </summary>
        private void SendEvent(IAnalyticsEvent analyticsEvent)
        {
            if (analyticsEvent == null)
            {
                logger.Log(LogLevel.Warning, "Cannot send the analytics event because it does not have a value.", null);
                return;
            }

            try
            {
                var listenerEvent = analyticsEventFactory.Create(analyticsEvent);
                if (listenerEvent == null)
                {
                    logger.Log(LogLevel.Warning,
                        "Cannot send the analytics event because the factory failed to create the event.", null);
                    return;
                }

                // Listeners are notified in enumeration order. If one throws, the catch below ends
                // the loop, so the later listeners never receive this event.
                analyticsEventListeners.ForEach(listener => listener.Notify(listenerEvent));
            }
            catch (Exception e)
            {
                logger.Log(LogLevel.Error,
                    $"An error occurred when sending analytics event {analyticsEvent.GetType().Name}.", e);
            }
        }

        public async Task FlushEventsAsync()
        {
            Task allEventsCompletedTask = null;
            try
            {
                // Every flush is started before any of them is awaited, so the flushes run
                // concurrently.
                allEventsCompletedTask = Task.WhenAll(analyticsEventListeners.Select(async listener => await listener.FlushAsync()));
                await allEventsCompletedTask;
            }
            catch (Exception e)
            {
                // Awaiting rethrows only the first failure. Flattening the task's Exception gives
                // back every listener's failure, so each one is logged. If the exception was
                // raised before the task existed, for example while enumerating the listeners, the
                // task is null and the caught exception is logged instead.
                var aggregateException = allEventsCompletedTask?.Exception?.Flatten();
                if (aggregateException == null)
                {
                    logger.Log(LogLevel.Error, "An error occurred when flushing analytics events.", e);
                    return;
                }

                foreach (var innerException in aggregateException.InnerExceptions)
                    logger.Log(LogLevel.Error, "An error occurred when flushing analytics events.", innerException);
            }
        }
    }
}
