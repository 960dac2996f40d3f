/*
 * Module-level event sent when the bot is disabled for a module.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics;

internal class ModuleDisabledAnalyticsEvent : ModuleAnalyticsEventBase
{
    public override string EventType => "PERFORMANCE_BOT_MODULE_DISABLED";
}
