/*
 * Supplies the deployment configuration by reading it from disk on each request.
 */
namespace Zenranix.Modeler.Deployment
{
    internal class DeploymentConfigProvider : IDeploymentConfigProvider
    {
        public DeploymentConfig GetDeploymentConfig()
        {
            return DeploymentConfig.Read();
        }
    }
}
