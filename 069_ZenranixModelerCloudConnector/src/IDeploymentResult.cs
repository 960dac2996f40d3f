/*
 * Read-only outcome of a deployment job: its BuildJobStatus, failure reason, message and link.
 */
namespace Zenranix.Modeler.CloudConnector
{
    public interface IDeploymentResult
    {
        BuildJobStatus Status { get; }
        string ReasonForFailure { get; }

        string Message { get; }
        string LinkUrl { get; }
        string LinkText { get; }
    }
}
