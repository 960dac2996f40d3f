/*
 * Gives the high-volume module-disabled event its fixed type string.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics.HighVolume
{
    class ModuleDisabledAnalyticsEvent : ModuleAnalyticsEventBase
    {
        public override string EventType => "PERFORMANCE_BOT_MODULE_DISABLED";
    }
}
