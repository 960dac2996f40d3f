/*
 * Contract for synchronizing a project with a server, optionally as a sandbox app, returning a
 * boolean.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Deployment.Cloud
{
    public interface ICloudDeployPreparer
    {
        bool SynchronizeWithServer(IProject project, bool sandboxApp);
    }
}
