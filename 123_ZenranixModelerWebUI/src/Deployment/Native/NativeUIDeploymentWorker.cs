/*
 * Takes part in deployment only when EnableNativeOption is specified. In the Validate phase it
 * deletes the project's native deployment directory. In the CreateDeploymentPackage phase it
 * builds the native app from the page named "NativeHomePage" and then starts the packager. The MEF
 * export creates it through the parameterless constructor, so its dependencies come from the
 * service locator instead of being injected.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    [Export(typeof(IDeploymentWorker))]
    internal class NativeUIDeploymentWorker : IDeploymentWorker
    {
        private readonly IFileSystem fileSystem;
        private readonly INativeAppExporter nativeAppExporter;
        private readonly bool isNativeEnabled;
        private readonly IRNPackager rnPackager;

        /// <summary>
        /// The option is read once here, so a worker keeps the enabled state it saw when it was
        /// created.
        /// </summary>
        public NativeUIDeploymentWorker()
        {
            fileSystem = DIContainer.ServiceLocator.Resolve<IFileSystem>();
            nativeAppExporter = DIContainer.ServiceLocator.Resolve<INativeAppExporter>();
            isNativeEnabled = DIContainer.ServiceLocator.Resolve<IOptionProvider>().Options.IsOptionSpecified<EnableNativeOption>();
            rnPackager = DIContainer.ServiceLocator.Resolve<IRNPackager>();
        }

        public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            if (!isNativeEnabled)
            {
                return;
            }

            // Every other phase is ignored, so this worker does nothing for those phases.
            switch (phase)
            {
                case DeploymentPhase.Validate:
                    CleanNativeDeploymentDirectory(project, info);
                    break;
                case DeploymentPhase.CreateDeploymentPackage:
                    ExportNativeApp(project);
                    break;
            }
        }

        private void CleanNativeDeploymentDirectory(IProject project, IProgressInfo info)
        {
            info.ReportMessage("Cleaning native deployment directory...");
            fileSystem.DeleteDirectory(WebUILocations.GetNativeDeploymentDirectory(project));
        }

        private void ExportNativeApp(IProject project)
        {
            using (Profiling.Start())
            {
                // SingleOrDefault throws if more than one page has this name, and it returns null
                // when there is none, which the check below turns into a DeploymentException.
                var p = project.GetDocuments<Page>()
                    .SingleOrDefault(page => page.Name == "NativeHomePage");
                if (p == null)
                {
                    throw new DeploymentException("Could not find an entry page to the native app. It must be called 'NativeHomePage'.", "");
                }
                // The app is built before the packager starts, so the packager runs on freshly
                // exported output.
                nativeAppExporter.Build(p);
                rnPackager.Start();
            }
        }
    }
}
