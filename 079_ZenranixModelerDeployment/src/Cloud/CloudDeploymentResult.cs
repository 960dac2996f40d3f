/*
 * Holds the immutable outcome of a cloud deployment. It can be built only through Success or
 * Failure, so an Exception is present only on failures, and Failed is always the inverse of
 * Successful.
 */
using System;

#nullable disable
namespace Zenranix.Modeler.Deployment.Cloud
{
  public class CloudDeploymentResult
  {
    public static CloudDeploymentResult Success(
      string message,
      string linkUrl,
      string linkText,
      DeploymentIdentifier jobId)
    {
      return new CloudDeploymentResult(true, message, linkUrl, linkText, jobId);
    }

    public static CloudDeploymentResult Failure(
      string message,
      string linkUrl,
      string linkText,
      DeploymentIdentifier jobId,
      Exception exception = null)
    {
      // The exception is optional; the monitor passes one when polling threw and omits it when the
      // cloud reported Failed.
      return new CloudDeploymentResult(false, message, linkUrl, linkText, jobId, exception);
    }

    private CloudDeploymentResult(
      bool successful,
      string message,
      string linkUrl,
      string linkText,
      DeploymentIdentifier deploymentId,
      Exception exception = null)
    {
      this.Successful = successful;
      this.Message = message;
      this.LinkUrl = linkUrl;
      this.LinkText = linkText;
      this.Exception = exception;
      this.DeploymentIdentifier = deploymentId;
    }

    public bool Successful { get; }

    public bool Failed => !this.Successful;

    public string Message { get; }

    public Exception Exception { get; }

    public string LinkUrl { get; }

    public string LinkText { get; }

    public DeploymentIdentifier DeploymentIdentifier { get; }
  }
}
