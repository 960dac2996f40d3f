/*
 * Reports a failed update through the failed-operation base class.
 */
namespace Zenranix.Modeler.VersionControl.AnalyticsEvents
{
    internal class UpdateFailedEvent : FailedOperationEvent
    {
        public UpdateFailedEvent(string reason) : base(reason, "UPDATE_FAILED")
        {
        }
    }
}
