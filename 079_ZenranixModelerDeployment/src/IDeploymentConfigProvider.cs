/*
 * Contract that returns a DeploymentConfig and takes no arguments.
 */
namespace Zenranix.Modeler.Deployment
{
    public interface IDeploymentConfigProvider
    {
        DeploymentConfig GetDeploymentConfig();
    }
}
