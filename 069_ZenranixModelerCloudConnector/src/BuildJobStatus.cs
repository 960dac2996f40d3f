/*
 * States of a build job; Timeout is absent from GetBuildJobStatusResponseBuildJobStatusStatus.
 */
namespace Zenranix.Modeler.CloudConnector
{
    public enum BuildJobStatus
    {
        Queued,
        Building,
        Succeeded,
        Failed,
        Uploading,
        Deployed,
        DeployFailed,
        Timeout
    }
}
