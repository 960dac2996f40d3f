/*
 * Read-only view of a build job's status and failure reason.
 */
namespace Zenranix.Modeler.CloudConnector
{
    public interface IBuildJob
    {
        BuildJobStatus Status { get; }
        string ReasonForFailure { get; }
    }
}
