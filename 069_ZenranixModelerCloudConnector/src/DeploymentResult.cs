namespace Zenranix.Modeler.CloudConnector
{
    /// <summary>
    /// The state of a cloud deployment job at the moment it was polled; the error message and its
    /// link come from the service as they are.
    /// </summary>
    public class DeploymentResult : IDeploymentResult
    {
        public DeploymentResult(BuildJobStatus status, string reasonForFailure, string message, string linkUrl, string linkText)
        {
            Status = status;
            ReasonForFailure = reasonForFailure;
            Message = message;
            LinkUrl = linkUrl;
            LinkText = linkText;
        }

        public BuildJobStatus Status { get; }
        public string ReasonForFailure { get; }
        public string Message { get; }
        public string LinkUrl { get; }
        public string LinkText { get; }
    }
}
