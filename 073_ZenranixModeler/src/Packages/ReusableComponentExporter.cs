/*
 * Packages one module as a reusable component file. Module files on disk are gathered from every
 * registered file-system plugin, while the model is copied into a new in-memory project, so the
 * reusable flag is set on the copy, not the original module. The packager receives the temporary
 * project, the project directory, the module files and any extra files, and writes the package.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Packages
{
	[Service]
	class ReusableComponentExporter : IReusableComponentExporter
	{
		private readonly IPackagerFactory packagerFactory;
		private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;

		public ReusableComponentExporter(IPackagerFactory packagerFactory, IFileSystemPluginRegistry fileSystemPluginRegistry)
		{
			this.packagerFactory = packagerFactory;
			this.fileSystemPluginRegistry = fileSystemPluginRegistry;
		}

		public void Export(IModule module, IEnumerable<string> extraFiles, string packageFile, IProgressInfo info = null)
		{
			var projectDir = module.GetProject().ProjectDir;
			var allFiles = fileSystemPluginRegistry.Plugins.SelectMany(p => p.GetModuleFiles(projectDir, module));

			var tempProject = new Project();
			var newModule = Replicator.MakeCopy(module, tempProject);
			newModule.IsReusableComponent = true;
			tempProject.UnsafeAddModule(newModule);

			var packager = packagerFactory.CreateReusableComponentPackager(packageFile, tempProject, projectDir, "project", module.Name);
			packager.AddFiles(allFiles);
			packager.AddFiles(extraFiles);
			packager.Export(info);
		}
	}
}
