/*
 * Reports a native packager serving error; mode is always "serving" because true is passed as
 * isServing, and the event type is the caller's event name upper-cased.
 */
namespace Zenranix.Modeler.WebUI.Analytics.Native
{
    internal class ServingErrorAnalyticsEvent : NativePackagerAnalyticsEventBase
    {
        private readonly string eventName;

        public ServingErrorAnalyticsEvent(string deploymentId, string eventName, string errorName, string errorMessage, bool usesWatchman, string platform = "both")
            : base(deploymentId, true, platform, errorName, errorMessage, usesWatchman)
        {
            this.eventName = eventName;
        }

        public override string EventType => eventName.ToUpper();
    }
}
