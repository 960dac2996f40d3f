/*
 * Generates proxy files for each module of a project and removes leftover .java files from each
 * module's proxies folder. Modules run in parallel. Per module, every generator writes into one
 * directory and receives a shared list. Any .java file found there afterwards that is not in that
 * list, compared ignoring case, is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeGeneration
{
	public class ProxyGenerationManager
	{
		public const string PROXIES_DIRECTORY_NAME = "proxies";
		public const string CONSTANTS_DIRECTORY_NAME = "constants";
		public const string MICROFLOWS_DIRECTORY_NAME = "microflows";
		public const string MICROFLOWS_PROXIES_CLASS_NAME = "Microflows";
		public const string CONSTANTS_PROXIES_CLASS_NAME = "Constants";

		private readonly IFileSystem fileSystem;
		private readonly IEnumerable<IProxyGenerator> proxyGenerators;

		public ProxyGenerationManager([NotNull] IFileSystem fileSystem, [NotNull] IEnumerable<IProxyGenerator> proxyGenerators)
		{
			this.fileSystem = fileSystem ?? throw new ArgumentNullException("fileSystem");
			this.proxyGenerators = proxyGenerators ?? throw new ArgumentNullException("proxyGenerators");
		}

		public void Generate(IProject project)
		{
			// Modules run concurrently, so generators and the file system may be called from
			// several threads at once.
			Parallel.ForEach(project.GetModules(ModuleCategory.All), Generate);
		}

		private void Generate(IModule module)
		{
			var directory = Path.Combine(module.GetProject().ToAbsolutePath(Projects.Locations.GetModuleJavaDirectory(module)), PROXIES_DIRECTORY_NAME);
			fileSystem.CreateDirectory(directory);

			// If no generator adds a path here, every existing .java proxy in the directory is
			// deleted below.
			var generated = new List<string>();
			foreach (var generator in proxyGenerators)
				generator.Generate(module, directory, generated);

			// This search includes subdirectories, so nested stale files are removed too.
			var existing = fileSystem.GetFilesInDirectory(directory, "*.java", SearchOption.AllDirectories);
			foreach (var file in existing)
				if (!EnumerableUtil.ContainsIgnoreCase(generated, file))
					fileSystem.DeleteFile(file);
		}
	}
}
