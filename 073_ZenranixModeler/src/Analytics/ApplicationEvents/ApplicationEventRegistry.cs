/*
 * Sends application events to analytics listeners. The factory turns each event into an
 * AnalyticsEvent, and a null result means nothing is sent. All listeners are then notified at the
 * same time and awaited together. Errors are logged as warnings, not rethrown, at two levels: per
 * listener, and around the whole registration. The microflow methods first build an event through
 * the creator and then pass it to Register.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
    [Service]
    public class ApplicationEventRegistry : IApplicationEventRegistry
    {
        private readonly IAnalytisEventFactory analyticsEventFactory;
        private readonly System.Collections.Generic.IEnumerable<IAnalyticsEventListener> analyticsEventListeners;
        private readonly ILogManager logManager;
        private readonly IMicroflowApplicationEventCreator microflowApplicationEventCreator;

        public ApplicationEventRegistry(IAnalytisEventFactory analyticsEventFactory, System.Collections.Generic.IEnumerable<IAnalyticsEventListener> analyticsEventListeners, ILogManager logManager, IMicroflowApplicationEventCreator microflowApplicationEventCreator)
        {
            this.analyticsEventFactory = analyticsEventFactory;
            this.analyticsEventListeners = analyticsEventListeners;
            this.logManager = logManager;
            this.microflowApplicationEventCreator = microflowApplicationEventCreator;
        }

        public async Task Register(IApplicationEvent applicationEvent)
        {
            try
            {
                var analyticsEvent = analyticsEventFactory.Create(applicationEvent);

                // A null from the factory is how an event is skipped, so no listener sees it.
                if (analyticsEvent != null)
                {
                    // Each listener's task starts before any is awaited, so a slow listener does
                    // not hold up the others. WhenAll then waits for all of them.
                    await Task.WhenAll(analyticsEventListeners
                        .Select(listener => NotifyListener(listener, analyticsEvent)));
                }
            }
            catch (Exception ex)
            {
                logManager.GetCurrentClassLogger().Log(LogLevel.Warn,
                    "Error while trying to register application event.",
                    ex);
            }
        }

        public async Task RegisterMicroflowObjectDeleted(string id)
        {
            try
            {
                // Register already catches its own errors, so this try mainly covers a failure in
                // the creator.
                var applicationEvent = microflowApplicationEventCreator.GetDeleteApplicationEvent(id);
                await Register(applicationEvent);
            }
            catch (Exception ex)
            {
                logManager.GetCurrentClassLogger().Log(LogLevel.Warn,
                    "Error while registering microflow object deleted event",
                    ex);
            }
        }

        public async Task RegisterMicroflowObjectCreated(IMicroflowObject microflowObject)
        {
            try
            {
                // As with the delete path, this try covers errors thrown while the creator builds
                // the event.
                var applicationEvent = microflowApplicationEventCreator.GetCreateApplicationEvent(microflowObject);
                await Register(applicationEvent);
            }
            catch (Exception ex)
            {
                logManager.GetCurrentClassLogger().Log(LogLevel.Warn,
                    "Error while registering microflow object created event",
                    ex);
            }
        }

        /// <summary>
        /// Wrapping each listener means a listener that throws is logged on its own. Its task still
        /// completes, so WhenAll does not fault and the other listeners finish.
        /// </summary>
        private async Task NotifyListener(IAnalyticsEventListener listener, AnalyticsEvent analyticsEvent)
        {
            try
            {
                await listener.Notify(analyticsEvent);
            }
            catch (Exception ex)
            {
                logManager.GetCurrentClassLogger().Log(LogLevel.Warn,
                    "Error while trying to register application event.",
                    ex);
            }
        }
    }
}
