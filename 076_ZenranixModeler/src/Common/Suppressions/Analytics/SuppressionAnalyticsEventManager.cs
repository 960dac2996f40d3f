/*
 * Implements the suppression analytics contract by wrapping each action in its matching event
 * class and passing it to the shared analytics event manager.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common.Suppressions.Analytics;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
    [Service]
    internal class SuppressionAnalyticsEventManager : ISuppressionAnalyticsEventManager
    {
        private readonly IAnalyticsEventManager analyticsEventManager;

        public SuppressionAnalyticsEventManager(IAnalyticsEventManager analyticsEventManager)
        {
            this.analyticsEventManager = analyticsEventManager;
        }

        public void RegisterSuppressionsImportedEvent()
        {
            // Each method passes a factory lambda rather than an event, so the event object is
            // built only if and when the manager invokes it, and any captured argument is read at
            // that point.
            analyticsEventManager.SendEvent(() => new SuppressionsImportedApplicationEvent());
        }

        public void RegisterSuppressionsExportedEvent()
        {
            analyticsEventManager.SendEvent(() => new SuppressionsExportedApplicationEvent());
        }

        public void RegisterSuppressAppStoreWarning(bool isSuppressed)
        {
            analyticsEventManager.SendEvent(() => new SuppressionAppStoreWarningApplicationEvent(isSuppressed));
        }

        public void RegisterAddSuppression(SuppressionRuleSummary summary)
        {
            analyticsEventManager.SendEvent(() => new AddSuppressionWarningApplicationEvent(summary));
        }
    }
}
