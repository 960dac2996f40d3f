using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment
{
    // Work is grouped by deploymentPhase
    [RegisterAll]
    public interface IDeploymentWorker
    {
        /// <param name="phase">Phase of deployment that is run in this call</param>
        /// <param name="project">Deployment project</param>
        /// <param name="settings">Deployment settings</param>
        /// <param name="info">Progress info</param>
        /// <exception cref="UserException"/>
        /// <exception cref="System.PlatformNotSupportedException"/>
        void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info);
    }
}
