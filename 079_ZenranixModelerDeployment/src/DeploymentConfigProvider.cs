/*
 * Hands out a freshly read config on every call, with no caching.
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
