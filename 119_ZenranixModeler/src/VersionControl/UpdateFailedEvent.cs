/*
 * Failure event for updates, tagged "UPDATE_FAILED" with its reason.
 */
namespace Zenranix.Modeler.VersionControl
{
    internal class UpdateFailedEvent : ApplicationEvents.FailedOperationEvent
    {
        public UpdateFailedEvent(string reason)
            : base(reason, "UPDATE_FAILED")
        {
        }
    }
}
