/*
 * Pairs a deployment identifier with a Result and reads success and error message straight from
 * that Result.
 */
using Zenranix.Modeler.Utility;

#nullable disable
namespace Zenranix.Modeler.Deployment.Cloud
{
  public class CloudFoundryDeploymentResult
  {
    /// <summary>
    /// Not null-checked; Successful and ErrorMessage dereference it on each read.
    /// </summary>
    private readonly Result deploymentResult;

    public bool Successful => this.deploymentResult.Successful;

    public string ErrorMessage => this.deploymentResult.ErrorMessage;

    public DeploymentIdentifier DeploymentIdentifier { get; }

    public CloudFoundryDeploymentResult(DeploymentIdentifier deploymentId, Result deploymentResult)
    {
      this.deploymentResult = deploymentResult;
      this.DeploymentIdentifier = deploymentId;
    }
  }
}
