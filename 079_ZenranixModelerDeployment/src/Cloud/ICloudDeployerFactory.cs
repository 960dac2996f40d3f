/*
 * Contract for creating a deployer bound to one cloud service.
 */
using Zenranix.Modeler.CloudConnector;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Deployment.Cloud
{
	public interface ICloudDeployerFactory
	{
		ICloudDeployer CreateCloudDeployer(ICloudService cloudService);
	}
}
