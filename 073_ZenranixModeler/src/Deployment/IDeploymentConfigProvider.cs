namespace Zenranix.Modeler.Deployment
{
	/// <summary>
	/// General interface to provide deployment config to e.g. IAntBuildGenerator
	/// </summary>
	public interface IDeploymentConfigProvider
	{
		/// <summary>
		/// Gets the deployment config.
		/// </summary>
		/// <returns>The deployment config.</returns>
		DeploymentConfig GetDeploymentConfig();
	}
}
