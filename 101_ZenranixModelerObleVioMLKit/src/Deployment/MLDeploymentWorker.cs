/*
 * Hooks the ML kit into deployment. On the Clean phase it deletes the ml folder under the
 * project's deployment directory, and on the AfterBuild phase it copies the project's mlsource
 * folder into that same ml folder. Both paths come from MlKitLocations, so the folder that is
 * cleaned and the copy target are the same directory.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ObleVio.MLKit.Deployment
{
    [Service]
    internal class MLDeploymentWorker : IDeploymentWorker
    {
        private readonly IFileSystem fileSystem;
        private readonly IOptionProvider optionProvider;
        
        public MLDeploymentWorker(IFileSystem fileSystem, IOptionProvider optionProvider)
        {
            this.fileSystem = fileSystem;
            this.optionProvider = optionProvider;
        }
        
        /// <summary>
        /// Only Clean and AfterBuild do anything; any other phase falls through the switch with no
        /// effect.
        /// </summary>
        public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            switch (phase)
            {
                case DeploymentPhase.Clean:
                    CleanMLDeploymentDirectory(project, info);
                    break;
                // Runs after the deployment structure is built, so the model files are copied
                // into a deployment tree that already exists.
                case DeploymentPhase.AfterBuild:
                    ExportMLModels(project, info);
                    break;
            }
        }

        private void CleanMLDeploymentDirectory(IProject project, IProgressInfo info)
        {
            info.ReportMessage("Cleaning ml deployment directory...");
            fileSystem.DeleteDirectory(MlKitLocations.GetDeploymentDirectory(project));
        }

        private void ExportMLModels(IProject project, IProgressInfo info)
        {
            info.ReportMessage("Exporting ml models to ml deployment directory...");
            var sourceDir = MlKitLocations.GetMLSourceDirectory(project);
            // A project with no mlsource folder is not an error: the step reports its message and
            // returns without copying anything.
            if (!fileSystem.DirectoryExists(sourceDir))
            {
                return;
            }
            var deploymentDir = MlKitLocations.GetDeploymentDirectory(project);
            fileSystem.CopyDirectory(sourceDir, deploymentDir);
        }
    }
}
