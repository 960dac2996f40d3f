/*
 * Wraps a deployment ID: a new random GUID string, or one the caller supplies.
 */
using System;

namespace Zenranix.Modeler.Deployment
{
	public class DeploymentIdentifier
	{
		public string ID { get; }

		public DeploymentIdentifier()
		{
			this.ID = Guid.NewGuid().ToString();
		}

		public DeploymentIdentifier(string deploymentId)
		{
			this.ID = deploymentId;
		}
	}
}
