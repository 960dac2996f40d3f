/*
 * Contract for generating a project's run files from deployment settings and a deployment config.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Deployment
{
    public interface IRunFilesGenerator
    {
        void GenerateRunFiles(IProject project, DeploymentSettings settings, DeploymentConfig config);
    }
}
