/*
 * Makes sure a project has its userlib and resources directories, and reports the files under its
 * resources and userlib folders as project files. Synchronization does nothing and returns true,
 * and the plugin contributes no module files or module directory.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Dependencies;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main.FileSystems
{
	/// <summary>
	/// Core file system plugin for Zenranix Modeler. Mainly to avoid the possibility of not having the resource path and userlib path created.
	/// </summary>
	[Service]
	internal class CoreFileSystemPlugin : IFileSystemPlugin
	{
		public void CreateFileSystemStructure(Core.IProject project)
		{
			ModelerCore.Instance.CreateDirectory(project, new DirectoryInfo(Locations.GetUserLibDirectory(project, false)));

			ModelerCore.Instance.CreateDirectory(project, new DirectoryInfo(Locations.GetResourcesDirectory(project, false)));
		}

		public bool Synchronize(Core.IProject project, SynchronizeMode mode)
		{
			return true;
		}

		public IEnumerable<string> GetModuleFiles(string projectDir, IModule module)
		{
			return Enumerable.Empty<string>();
		}

		public Option<string> GetModuleDirectory(string projectDir, string moduleName)
		{
			return Option.None;
		}

		public IEnumerable<string> GetProjectFiles(Core.IProject project)
		{
			string projectDir = project.ProjectDir;
			var files = new List<string>();
			
			DependencyUtil.CollectFiles(Path.Combine(projectDir, "resources"), files, projectDir);
			DependencyUtil.CollectFiles(Path.Combine(projectDir, "userlib"), files, projectDir);

			// The exclusion set passed here is new and empty, so only
			// DependencyUtil.ShouldInclude's own rules decide which collected files are kept.
			return files.FindAll(f => DependencyUtil.ShouldInclude(f, new HashSet<string>(), projectDir));
		}
	}
}
