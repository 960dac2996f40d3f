/*
 * Writes a JSON description of a project's service dependencies into its deployment folder. DoWork
 * ignores the phase, settings and progress arguments, so the file is regenerated on every call.
 * GenerateDependenciesJson asks the injected builder for the dependency model, serializes it with
 * the shared settings, ensures the "model" subfolder exists and writes dependencies.json there.
 */
using System;
using IO = System.IO;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

using Zenranix.Common;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Integration.Dependencies;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class DependenciesDeploymentWorker : IDeploymentWorker
	{
		/// <summary>
		/// Shared by all calls: camel-cased property names, indented output, null properties left
		/// out, and enums written as names rather than numbers.
		/// </summary>
		private static readonly JsonSerializerSettings serializerSettings = new JsonSerializerSettings
		{
			ContractResolver = new CamelCasePropertyNamesContractResolver(),
			Formatting = Formatting.Indented,
			NullValueHandling = NullValueHandling.Ignore,
			Converters = { new StringEnumConverter() }
		};

		private readonly IFileSystem fileSystem;
		private readonly IServiceDependenciesBuilder serviceDependenciesBuilder;

		public DependenciesDeploymentWorker([NotNull] IFileSystem fileSystem, [NotNull] IServiceDependenciesBuilder serviceDependenciesBuilder)
		{
			this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
			this.serviceDependenciesBuilder = serviceDependenciesBuilder ?? throw new ArgumentNullException(nameof(serviceDependenciesBuilder));
		}

		public void DoWork(DeploymentPhase phase, IProject project, DeploymentSettings settings, IProgressInfo info)
		{
			GenerateDependenciesJson(project);
		}

		private void GenerateDependenciesJson(IProject project)
		{
			string deploymentModelFolder = IO.Path.Combine(project.DeploymentDir, "model");
			// Serializing before touching the disk means a failure in the builder or serializer
			// happens before any folder or file is written.
			string dependencies = JsonConvert.SerializeObject(serviceDependenciesBuilder.Build(project), serializerSettings);

			// Created before the write so that the target file's parent folder exists.
			fileSystem.CreateDirectory(deploymentModelFolder);
			fileSystem.WriteAllText(IO.Path.Combine(deploymentModelFolder, "dependencies.json"), dependencies);
		}
	}
}
