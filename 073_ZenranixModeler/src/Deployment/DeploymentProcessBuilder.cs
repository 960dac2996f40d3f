/*
 * Turns a deployment mode into an ordered list of steps on an IProcess; nothing runs until the
 * process executes them. Each public entry point picks a mode and calls AddBuildSteps, which
 * stamps the project, may add a model synchronize step, then adds one step per deployment phase.
 * Every phase step runs all IDeploymentWorker instances with one shared DeploymentSettings object
 * per build. The metadata file written by MetadataFileGenerator decides whether Deploy, Run and
 * UpdateRunningProject builds also get a Clean phase.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.UIFramework;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Deployment
{
    public class DeploymentProcessBuilder : IDeploymentProcessBuilder
    {
        private readonly IProject project;
        private readonly IJavaLocationProvider javaLocationProvider;
        private readonly IStartupInfoProvider startupInfoProvider;
        private readonly IEnumerable<IDeploymentWorker> deploymentWorkers;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;

        public DeploymentProcessBuilder(IProject project, IJavaLocationProvider javaLocationProvider,
            IStartupInfoProvider startupInfoProvider,
            IEnumerable<IDeploymentWorker> deploymentWorkers,
            IFileSystemPluginRegistry fileSystemPluginRegistry)
        {
            this.project = project;
            this.javaLocationProvider = javaLocationProvider;
            this.startupInfoProvider = startupInfoProvider;
            this.deploymentWorkers = deploymentWorkers;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
        }

        public void AddCleanSteps(IProcess process)
        {
            AddBuildSteps(process, DeploymentMode.Clean);
        }

        public void AddDeploySteps(IProcess process)
        {
            AddBuildSteps(process, DeploymentMode.Deploy);
        }

        public void AddRunSteps(IProcess process, bool updateRunningProject)
        {
            using (Profiling.Start())
            {
                AddBuildSteps(process, updateRunningProject
                    ? DeploymentMode.UpdateRunningProject
                    : DeploymentMode.Run);
            }
        }

        /// <summary>
        /// mdaFilePath and checkJavaDependencies reach the workers only through DeploymentSettings;
        /// the other entry points pass "" and false.
        /// </summary>
        public void AddPackageSteps(IProcess process, string mdaFilePath, bool checkJavaDependencies = false)
        {
            AddBuildSteps(process, DeploymentMode.Package, mdaFilePath, checkJavaDependencies);
        }

        /// <summary>
        /// Step order per mode: Clean gives Init, CheckPrerequisites, Clean; Deploy and Run give
        /// synchronize, Init, CheckPrerequisites, Clean only on first deployment, BeforeBuild,
        /// Build, model save, AfterBuild; UpdateRunningProject is the same without synchronize;
        /// Package always cleans and ends with Package and AfterPackage.
        /// </summary>
        private void AddBuildSteps(IProcess process, DeploymentMode mode, string mdaFilePath = "", bool checkJavaDependencies = false)
        {
            var settings = new DeploymentSettings()
            {
                Mode = mode,
                CheckJavaDependencies = checkJavaDependencies,
                JavaHomeDir = javaLocationProvider.JavaHomeDir,
                JavaExePath = javaLocationProvider.JavaExePath,
                MdaFilePath = mdaFilePath,
                StartupInfo = startupInfoProvider.GetStartupInfo(project),
                IsConsoleMode = ModelerCore.Instance.IsHeadless};

            // The ID is taken from the local clock when the steps are added, so each AddBuildSteps
            // call gives the project a new ID.
            project.DeploymentID = System.DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture);
            // Headless runs skip the connector and leave SprintrProjectName unchanged; otherwise
            // the Sprintr project's name is used, falling back to project.Name when the lookup
            // returns null.
            if(!settings.IsConsoleMode)
            {
                var sprintrConnector = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.Resolve<ISprintrConnector>();
                project.SprintrProjectName = sprintrConnector.GetSprintrProject(project.FilePath)?.Name ?? project.Name;
            }

            //if re-running & updating, we don't need to synchronize the model since it'll be replaced next anyway
            if (mode != DeploymentMode.UpdateRunningProject &&
                (mode != DeploymentMode.Clean))
            {
                // Console mode also requests Calculate; in the modeler UI only SaveDataModel is
                // requested.
                this.fileSystemPluginRegistry.AddSynchronizeStep(
                    process, 
                    () => this.project,
                    SynchronizeMode.SaveDataModel | (settings.IsConsoleMode ? SynchronizeMode.Calculate : SynchronizeMode.None));
            }

            AddBuildStepsForPhase(DeploymentPhase.Init, process, settings);
            AddBuildStepsForPhase(DeploymentPhase.CheckPrerequisites, process, settings);

            // Short-circuiting means IsFirstTimeDeployment is checked only for modes other than
            // Clean and Package, and it is checked now, while the list is built, not when the
            // Clean step runs.
            if (mode == DeploymentMode.Clean || mode == DeploymentMode.Package || IsFirstTimeDeployment())
            {
                AddBuildStepsForPhase(DeploymentPhase.Clean, process, settings);
            }

            if (mode == DeploymentMode.Clean)
            {
                return;
            }

            AddBuildStepsForPhase(DeploymentPhase.BeforeBuild, process, settings);
            AddBuildStepsForPhase(DeploymentPhase.Build, process, settings);
            process.AddStep(
                "Save model to deployment directory",
                true,
                ExportModel);
            AddBuildStepsForPhase(DeploymentPhase.AfterBuild, process, settings);

            if (mode != DeploymentMode.Package)
            {
                return;
            }

            AddBuildStepsForPhase(DeploymentPhase.Package, process, settings);
            AddBuildStepsForPhase(DeploymentPhase.AfterPackage, process, settings);
        }

        private void ExportModel(IProgressInfo info)
        {
            info.ReportMessage("Saving model to deployment directory...");

            StorageUtil.Deploy(project, project.MdpFilePath, info);
        }

        /// <summary>
        /// Adds a single step titled with the phase caption, in which the workers run in
        /// enumeration order. After each worker, any existing or pending cancellation marks the
        /// step cancelled and skips the remaining workers of that phase.
        /// </summary>
        private void AddBuildStepsForPhase(DeploymentPhase phase, IProcess process, DeploymentSettings settings)
        {
            using (Profiling.Start($"AddBuildStepsForPhase - Add step for phase '{phase}'"))
            {
                process.AddStep(phase.GetCaption(), false, info =>
                {
                    foreach (var worker in deploymentWorkers)
                    {
                        using (Profiling.Start($"AddBuildStepsForPhase - Execute worker '{worker}' for phase '{phase}'"))
                        {
                            worker.DoWork(phase, project, settings, info);
                            if (info.Cancelled || info.CancellationPending)
                            {
                                info.Cancelled = true;
                                return;
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Returns true, forcing a clean, when metadata.json is missing, unreadable, unparsable,
        /// lacks RuntimeVersion or holds a different version text; only an exact match with the
        /// current modeler version returns false.
        /// </summary>
        private bool IsFirstTimeDeployment()
        {
            var metadataFile = MetadataFileGenerator.GetMetadataFilePath(project);

            if (!File.Exists(metadataFile))
            {
                return true;
            }
            try
            {
                var metadataContents = File.ReadAllText(metadataFile);
                var jsonMetadata = JObject.Parse(metadataContents);
                return (string)jsonMetadata["RuntimeVersion"] != ModelerVersion.GetVersionText();
            }
            catch
            {
                return true;
            }
        }
    }
}
