/*
 * Module event with no fields beyond its event type.
 */
namespace Zenranix.Modeler.ObleVio.PerformanceBot.Analytics
{
    class ModuleDisabledAnalyticsEvent : ModuleAnalyticsEventBase
    {
        public override string EventType => "PERFORMANCE_BOT_MODULE_DISABLED";
    }
}
