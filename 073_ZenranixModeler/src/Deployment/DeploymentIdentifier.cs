/*
 * Wraps a deployment ID string, generating new GUID text when none is given and otherwise keeping
 * the given value as is.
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
