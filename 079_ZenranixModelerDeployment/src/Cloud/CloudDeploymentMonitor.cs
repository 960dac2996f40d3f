/*
 * Polls the cloud for the result of one deployment job on a background executor and reports it
 * through events. Start raises CloudDeploymentStarted at once on the calling thread, then
 * PollCloud loops until a final status or until Abort sets the shared aborted flag. The result
 * reaches CloudDeploymentFinished through the executor's completion callback. Exceptions from
 * polling are reported as failures whether or not Abort was called.
 */
using Zenranix.Modeler.CloudConnector;
using System;
using System.Threading;

#nullable disable
namespace Zenranix.Modeler.Deployment.Cloud
{
  internal class CloudDeploymentMonitor
  {
    private const string DEPLOYMENT_ERROR = "An error occurred while publishing your app to the cloud.";
    private const string CLOUD_ERROR = "An error occurred while communicating with the cloud.";
    private readonly ICloudConnector cloudConnector;
    private readonly IBackgroundExecutor backgroundExecutor;
    /// <summary>
    /// Milliseconds slept between status requests; with the default of 3000 the job is checked
    /// about every three seconds plus request time.
    /// </summary>
    private readonly int pollingInterval;
    /// <summary>
    /// Set by Abort from the caller's thread and read by the polling loop and the completion
    /// callback; once set it is never reset.
    /// </summary>
    private bool aborted;

    public event Action<DeploymentIdentifier> CloudDeploymentStarted;

    public event Action<CloudDeploymentResult> CloudDeploymentFinished;

    public CloudDeploymentMonitor(
      ICloudConnector cloudConnector,
      IBackgroundExecutor backgroundExecutor,
      int pollingInterval = 3000)
    {
      this.cloudConnector = cloudConnector;
      this.backgroundExecutor = backgroundExecutor;
      this.pollingInterval = pollingInterval;
    }

    public void Start(string jobID)
    {
      Action<DeploymentIdentifier> deploymentStarted = this.CloudDeploymentStarted;
      if (deploymentStarted != null)
        deploymentStarted(new DeploymentIdentifier(jobID));
      this.backgroundExecutor.Execute<CloudDeploymentResult>(() => this.PollCloud(jobID), result =>
      {
        // After Abort no finished event is raised; this also covers the null that PollCloud
        // returns when it stops because of the abort.
        if (this.aborted)
          return;
        Action<CloudDeploymentResult> deploymentFinished = this.CloudDeploymentFinished;
        if (deploymentFinished == null)
          return;
        deploymentFinished(result);
      }, exception =>
      {
        // Cloud service exceptions get the communication message and all others get the publishing
        // message; the link fields are empty strings and the exception is attached.
        string message = exception is CloudServiceException ? "An error occurred while communicating with the cloud." : "An error occurred while publishing your app to the cloud.";
        DeploymentIdentifier deploymentId = new DeploymentIdentifier(jobID);
        Action<CloudDeploymentResult> deploymentFinished = this.CloudDeploymentFinished;
        if (deploymentFinished == null)
          return;
        deploymentFinished(CloudDeploymentResult.Failure(message, "", "", deploymentId, exception));
      });
    }

    public void Abort() => this.aborted = true;

    private CloudDeploymentResult PollCloud(string jobID)
    {
      while (!this.aborted)
      {
        IDeploymentResult deploymentResult = this.cloudConnector.GetDeploymentResult(jobID);
        DeploymentIdentifier deploymentId = new DeploymentIdentifier(jobID);
        // Succeeded and Timeout both yield a success result. Failed yields a failure using the
        // server message, or the generic publishing message when that is empty. Any other status
        // sleeps and polls again.
        switch (deploymentResult.Status)
        {
          case BuildJobStatus.Succeeded:
          case BuildJobStatus.Timeout:
            return CloudDeploymentResult.Success(deploymentResult.Message, deploymentResult.LinkUrl, deploymentResult.LinkText, deploymentId);
          case BuildJobStatus.Failed:
            string message = string.IsNullOrEmpty(deploymentResult.Message) ? "An error occurred while publishing your app to the cloud." : deploymentResult.Message;
            return CloudDeploymentResult.Failure(message, deploymentResult.LinkUrl, deploymentResult.LinkText, deploymentId);
          default:
            Thread.Sleep(this.pollingInterval);
            continue;
        }
      }
      // Reached only when the loop saw the aborted flag.
      return null;
    }
  }
}
