/*
 * Writes a project's service dependencies to a JSON file during deployment. DoWork checks the
 * phase and calls GenerateDependenciesJson. That method asks the injected builder for a
 * ServiceDependencies object and serializes it with the shared static settings. It then creates
 * the model folder under the project's deployment directory and writes dependencies.json through
 * the file system abstraction, so disk access can be swapped out.
 */
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Zenranix.Modeler.Integration.Dependencies
{
    /// <summary>
    /// Registered as a service; it runs on every deployment phase but only acts when the deployment
    /// files are generated, so that the extensions' build steps find the file after that phase.
    /// </summary>
    [Service]
    public class DependenciesDeploymentWorker : IDeploymentWorker
    {
        /// <summary>
        /// These settings are shared by every call. Property names are camelCase, output is
        /// indented, null properties are left out rather than written as null, and enums are
        /// written as their names instead of numbers.
        /// </summary>
        private static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings
                                                                            {
                                                                                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                                                                                Formatting = Formatting.Indented,
                                                                                NullValueHandling = NullValueHandling.Ignore,
                                                                                Converters = {new StringEnumConverter()}
                                                                            };

        private readonly IFileSystem fileSystem;
        private readonly IServiceDependenciesBuilder serviceDependenciesBuilder;

        public DependenciesDeploymentWorker(IFileSystem fileSystem, IServiceDependenciesBuilder serviceDependenciesBuilder)
        {
            this.fileSystem = fileSystem;
            this.serviceDependenciesBuilder = serviceDependenciesBuilder;
        }

        public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
        {
            // Every other phase is ignored.
            if (phase == DeploymentPhase.GenerateFiles)
                GenerateDependenciesJson(project);
        }

        public void GenerateDependenciesJson(IProject project)
        {
            var modelDir = Path.Combine(project.DeploymentDir, "model");
            // Building and serializing happen before any disk access, so a throwing builder or
            // serializer leaves no directory or file behind.
            var jsonString = JsonConvert.SerializeObject(serviceDependenciesBuilder.Build(project), serializerSettings);

            // The folder is created first so that the write does not fail when the model folder
            // does not exist yet.
            fileSystem.CreateDirectory(modelDir);
            fileSystem.WriteAllText(Path.Combine(modelDir, "dependencies.json"), jsonString);
        }
    }
}
