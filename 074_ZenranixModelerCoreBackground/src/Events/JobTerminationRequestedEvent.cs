/*
 * Request to stop the job with the given id, queued by JobManager.Terminate.
 */
namespace Zenranix.Modeler.Core.Background.Events
{
    class JobTerminationRequestedEvent(uint jobId) : BackgroundEvent
    {
        public uint JobId { get; } = jobId;
    }
}
