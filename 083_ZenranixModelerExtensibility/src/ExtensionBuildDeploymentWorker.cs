using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Extensibility.Model;
using Zenranix.Modeler.Extensibility.Registries;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.StudioPro.ExtensionsAPI.Build;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// Runs the build steps of the loaded .NET extensions (their BuildExtension exports) in a
    /// deployment: when the deployment transforms its copy of the model, each gets the Extensions
    /// API's model of it (ProcessModelBeforeBuild); once the deployment files are generated, each
    /// gets that model again with the state it returned (PostProcessGenerationResult).
    /// </summary>
    [Service]
    public class ExtensionBuildDeploymentWorker : IDeploymentWorker
    {
        private readonly IEnumerable<IExtensionRegistry> extensionRegistries;
        private ExtensionModel model;
        private List<(BuildExtension extension, object buildState)> buildStates = new List<(BuildExtension, object)>();

        public ExtensionBuildDeploymentWorker(IEnumerable<IExtensionRegistry> extensionRegistries)
        {
            this.extensionRegistries = extensionRegistries;
        }

        public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            switch (phase)
            {
                case DeploymentPhase.TransformModel:
                    // The deployment's copy of the app: the extensions' changes to it are not saved to the app.
                    model = new ExtensionModel(project, saveChanges: false);
                    // The IDE's deployment modes and the API's share their values.
                    buildStates = extensionRegistries.OfType<CSharpExtensionRegistry>()
                        .SelectMany(registry => registry.GetLoadedExtensions().Values.OfType<CSharpExtensionInfo>())
                        .SelectMany(extensionInfo => extensionInfo.Extensions.OfType<BuildExtension>())
                        .Select(extension => (extension, extension.ProcessModelBeforeBuild(model, (StudioPro.ExtensionsAPI.Services.DeploymentMode)settings.Mode)))
                        .ToList();
                    break;
                case DeploymentPhase.BeforeBuild:
                    foreach (var (extension, buildState) in buildStates)
                    {
                        extension.PostProcessGenerationResult(model, buildState);
                    }

                    break;
            }
        }
    }
}
