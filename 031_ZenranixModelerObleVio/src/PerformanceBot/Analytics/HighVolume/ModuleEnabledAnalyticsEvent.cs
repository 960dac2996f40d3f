/*
 * Gives the high-volume module-enabled event its fixed type string.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    class ModuleEnabledAnalyticsEvent : ModuleAnalyticsEventBase
    {
        public override string EventType => "PERFORMANCE_BOT_MODULE_ENABLED";
    }
}
