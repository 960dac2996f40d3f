/*
 * Gives the module-enabled event reported by PerformanceBotAnalyticsManager its type string.
 */
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    class ModuleEnabledAnalyticsEvent : ModuleAnalyticsEventBase
    {
        public override string EventType => "PERFORMANCE_BOT_MODULE_ENABLED";

    }
}
