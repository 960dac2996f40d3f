/*
 * Contract for running the project locally under a non-null configuration or in a sandbox, with
 * events for a finished, failed or aborted deployment and for run mode changes.
 */
using Zenranix.Common;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment
{
    public interface IDeploymentManager
    {
        void RunLocally([NotNull] IConfiguration configuration);
        void RunInSandbox();

        event System.Action DeploymentFinished;
        event System.Action DeploymentFailed;
        event System.Action DeploymentAborted;
        event System.Action<ProjectRunMode> RunModeChanged;

        bool IsSandbox { get; }
    }
}
