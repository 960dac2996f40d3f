/*
 * Turns analytics events supplied through delegates into listener events and passes each one to
 * the registered listeners, logging failures instead of throwing them. Both public send methods
 * call their supplier inside a try block, so a supplier that throws is logged and nothing is sent.
 * Each resulting event then goes through the private SendEvent, which asks the factory for a
 * listener event and notifies the listeners one after another. FlushEventsAsync flushes all
 * listeners concurrently and writes one log entry for each listener that fails.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System.Linq;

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
            this.logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Building the event inside the delegate means an exception thrown while creating it is
        /// caught and logged here and never reaches the caller.
        /// </summary>
        public void SendEvent(Func<IAnalyticsEvent> getAnalyticsEvent)
        {
            IAnalyticsEvent analyticsEvent;
            try
            {
                analyticsEvent = getAnalyticsEvent.Invoke();
            }
            catch (Exception exception)
            {
                this.logger.Log(LogLevel.Error, "An error occurred when sending an analytics event.", exception);
                return;
            }

            this.SendEvent(analyticsEvent);
        }

        public void SendEvents(Func<IEnumerable<IAnalyticsEvent>> getAnalyticsEvents)
        {
            IList<IAnalyticsEvent> analyticsEvents;
            try
            {
                // ToList enumerates the sequence inside the try, so a lazy sequence that throws
                // partway is caught here and none of its events are sent. Without ToList, the
                // exception would surface later during sending, outside this catch.
                analyticsEvents = getAnalyticsEvents.Invoke().ToList();
            }
            catch (Exception exception)
            {
                this.logger.Log(LogLevel.Error, "An error occurred when sending analytics events.", exception);
                return;
            }

            // Each event goes through the private overload separately, so a null event or one that
            // fails is logged and skipped without stopping the others.
            analyticsEvents.ForEach(this.SendEvent);
        }

        private void SendEvent(IAnalyticsEvent analyticsEvent)
        {
            // A supplier may return null; this is logged as a warning and nothing is sent.
            if (analyticsEvent == null)
            {
                this.logger.Log(LogLevel.Warning, "Cannot send the analytics event because it does not have a value.");
                return;
            }

            try
            {
                var listenerEvent = this.analyticsEventFactory.Create(analyticsEvent);
                if (listenerEvent == null)
                {
                    this.logger.Log(LogLevel.Warning, "Cannot send the analytics event because the factory failed to create the event.");
                    return;
                }

                // Listeners are notified in the order the enumerable yields them. An exception
                // from one listener ends the loop, so later listeners do not get this event, and
                // the catch below logs the exception.
                this.analyticsEventListeners.ForEach(listener => listener.Notify(listenerEvent));
            }
            catch (Exception exception)
            {
                // analyticsEvent is non-null here because of the earlier check, so its runtime
                // type name can be put in the message.
                this.logger.Log(LogLevel.Error, $"An error occurred when sending analytics event {analyticsEvent.GetType().Name}.", exception);
            }
        }

        public async Task FlushEventsAsync()
        {
            Task task = null;
            try
            {
                // Every listener's flush starts immediately. WhenAll completes once all of them
                // have finished, and it faults if any of them faulted.
                task = Task.WhenAll(this.analyticsEventListeners.Select(async listener => await listener.FlushAsync()));
                await task;
            }
            catch (Exception exception)
            {
                // Awaiting rethrows only one inner exception, so the task's own Exception is read
                // to reach every failure, and Flatten unwraps nested aggregates. The result is
                // null when the exception was thrown before WhenAll produced a task; that case is
                // logged as a single error.
                var aggregateException = task?.Exception?.Flatten();

                if (aggregateException == null)
                {
                    this.logger.Log(LogLevel.Error, "An error occurred when flushing analytics events.", exception);
                    return;
                }

                foreach (var innerException in aggregateException.InnerExceptions)
                {
                    this.logger.Log(LogLevel.Error, "An error occurred when flushing analytics events.", innerException);
                }
            }
        }
    }
}
