/*
 * Contract for cleaning, deploying with an optional success dialog, creating a deployment archive,
 * and running a project under a given configuration.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment
{
    public interface IDeployAndRunUtil
    {
        void Clean(IProject project);

        void Deploy(IProject project, IConfiguration configuration, bool showSuccessDialog);

        void CreateDeploymentArchive(IProject project);

        void Run(IProject project, IConfiguration configuration);
    }
}
