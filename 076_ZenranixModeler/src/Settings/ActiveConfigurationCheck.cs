/*
 * Runs as a project check that validates only the user's active local run configuration. It hands
 * the work to that configuration's own Check, passing the problems collector and the secret
 * manager so values kept as secrets can be looked up. The project, the changes and the
 * cancellation token are not consulted.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Settings.ProjectSettings;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.ProServiceConnector;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Projects.Runtime;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using System.Threading;
using Zenranix.Modeler.Projects.Changes;

namespace Zenranix.Modeler.Settings
{
    [Service]
    public class ActiveConfigurationCheck : IProjectCheck
    {
        public int Weight => 3;
        
        private readonly ILocalRunConfigurationsManager localRunConfigurationsManager;
        private readonly ISecretManager secretManager;

        public ActiveConfigurationCheck(
            ILocalRunConfigurationsManager localRunConfigurationsManager,
            ISecretManager secretManager)
        {
            this.localRunConfigurationsManager = localRunConfigurationsManager;
            this.secretManager = secretManager;
        }

        public void Check(Core.IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
        {
            // Reads ActiveConfiguration on every run, so a newly committed active choice is
            // checked next time without rebuilding this service.
            this.localRunConfigurationsManager.ActiveConfiguration.Check(problems, secretManager);
        }

        /// <summary>
        /// Holds no per-project state, so there is nothing to release when a project closes.
        /// </summary>
        public void OnProjectClosed()
        {

        }
    }
}
