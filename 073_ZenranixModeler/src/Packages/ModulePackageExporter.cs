/*
 * Exports a module to a package file. The file list combines the caller's extra files with the
 * module files reported by each file system plugin for the source project directory. The module is
 * cloned when protected and copied otherwise, then placed alone in a fresh in-memory project. That
 * project and a manifest of the files are handed to the packager.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    [Service]
    class ModulePackageExporter : IModulePackageExporter
    {
        private readonly IPackager packager;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;

        public ModulePackageExporter(IPackager packager, IFileSystemPluginRegistry fileSystemPluginRegistry)
        {
            this.packager = packager;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
        }

        public void Export(IModule sourceModule, IEnumerable<string> extraFiles, string packageFile, bool protect, IProgressInfo info = null)
        {
            string sourceProjectDir = sourceModule.GetProject().ProjectDir;

            // A null argument becomes an empty list. Otherwise ToList makes a new list, so the
            // AddRange calls below never change the caller's sequence.
            var filesToExport = (extraFiles is object ? extraFiles.ToList() : null) ?? new List<string>();

            foreach (var plugin in this.fileSystemPluginRegistry.Plugins)
            {
                filesToExport.AddRange(plugin.GetModuleFiles(sourceProjectDir, sourceModule));
            }

            var project = new Project();
            // Adding the module to a new, empty project means the packaged project contains only
            // this module.
            var module = protect ? sourceModule.MakeClone(project) : sourceModule.MakeCopy(project);
            project.UnsafeAddModule(module);
            var manifest = new PackageManifest(module);
            manifest.AddFiles(filesToExport);

            this.packager.Export(sourceProjectDir, project, packageFile, manifest, protect, info);
        }
    }
}
