/*
 * Plugs JavaScript action files into the project's file system handling. It creates the source
 * root directory, lists a module's files for packaging through the JavaScript files manager, and
 * collects every file under the project's javascriptsource folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Dependencies;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions
{
	[Service]
	internal class JavaScriptActionsFileSystemPlugin : FileSystemPluginBase
	{
		private readonly IJavaScriptFilesManager javaScriptFilesManager;
		private readonly IFileSystem fileSystem;

		public JavaScriptActionsFileSystemPlugin(IJavaScriptFilesManager javaScriptFilesManager, IFileSystem fileSystem)
		{
			this.javaScriptFilesManager = javaScriptFilesManager;
			this.fileSystem = fileSystem;
		}

		public override void CreateFileSystemStructure(IProject project)
		{
			// The relative source directory is made absolute against the project, and
			// DirectoryInfo normalises it before the directory is created.
			fileSystem.CreateDirectory(new DirectoryInfo(project.ToAbsolutePath(Locations.GetJavaScriptSourceDirectory())).FullName);
		}

		public override IEnumerable<PackageFileBase> GetModuleFiles(string projectDir, IModule module)
		{
			return javaScriptFilesManager.GetRelativeFilePaths(module)
				.Select(filePath => new PackageFileFromDisk(filePath));
		}

		public override Option<string> GetModuleDirectory(string moduleName)
		{
			// Gives a relative path, so module MyModule maps to javascriptsource joined with
			// mymodule using the platform's separator.
			return Path.Combine("javascriptsource", moduleName.ToLowerInvariant());
		}

		public override IEnumerable<string> GetProjectFiles(IProject project)
		{
			var projectDir = project.ProjectDir;
			var rootFolder = Path.Combine(projectDir, "javascriptsource");
			var files = new List<string>();
			DependencyUtil.CollectFiles(rootFolder, files, projectDir);
			return files;
		}
	}
}
