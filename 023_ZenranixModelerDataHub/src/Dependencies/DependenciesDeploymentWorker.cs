/*
 * After publishing, and only then, writes the project's service dependencies as dependencies.json
 * in a model folder under the deployment directory. DoWork filters on the phase.
 * GenerateDependenciesJson asks the builder for the ServiceDependencies object, serializes it with
 * the shared settings, creates the folder and writes the file through the file system abstraction.
 */
namespace Zenranix.Modeler.DataHub.Dependencies
{
    using System;
    using System.IO;
    using Zenranix.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Deployment;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.Progress;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Serialization;
    using static Zenranix.Modeler.Deployment.DeploymentPhase;

    [Service]
    public class DependenciesDeploymentWorker : IDeploymentWorker
    {
        /// <summary>
        /// Uses camel-case names, indented output, omitted null properties and enums written as
        /// their names; for example, a null Summary leaves no summary key in the JSON.
        /// </summary>
        private static readonly JsonSerializerSettings serializerSettings =
            new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
                Converters = { new StringEnumConverter() },
            };

        private readonly IFileSystem fileSystem;
        private readonly IServiceDependenciesBuilder serviceDependenciesBuilder;

        public DependenciesDeploymentWorker([NotNull] IFileSystem fileSystem, [NotNull] IServiceDependenciesBuilder serviceDependenciesBuilder)
        {
            this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
            this.serviceDependenciesBuilder = serviceDependenciesBuilder
                ?? throw new ArgumentNullException(nameof(serviceDependenciesBuilder));
        }

        public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            // Every other phase returns without building or writing anything.
            if (phase != AfterPublish)
            {
                return;
            }

            GenerateDependenciesJson(project);
        }

        private void GenerateDependenciesJson(IProject project)
        {
            string path = Path.Combine(project.DeploymentDir, "model");

            var serviceDependencies = serviceDependenciesBuilder.Build(project);
            string contents = JsonConvert.SerializeObject(serviceDependencies, serializerSettings);

            // The folder is created before the write so that WriteAllText has a directory to write
            // into.
            fileSystem.CreateDirectory(path);
            fileSystem.WriteAllText(Path.Combine(path, "dependencies.json"), contents);
        }
    }
}
