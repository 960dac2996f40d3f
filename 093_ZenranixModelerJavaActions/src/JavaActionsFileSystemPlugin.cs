/*
 * Hooks Java sources into the project's file system. It ensures the Java source folder exists and
 * removes one generated Core.java file left from older layouts. It maps a module to its lowercased
 * javasource folder and lists the Java files that belong to a module or project for packaging.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Dependencies;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Main.FileSystems;

namespace Zenranix.Modeler.JavaActions
{
    [Service]
    internal class JavaActionsFileSystemPlugin : FileSystemPluginBase
    {
        private readonly IJavaFilesManager javaFilesManager;
        private readonly IFileSystem fileSystem;

        public JavaActionsFileSystemPlugin(IJavaFilesManager javaFilesManager, IFileSystem fileSystem)
        {
            this.javaFilesManager = javaFilesManager;
            this.fileSystem = fileSystem;
        }

        #region IFileSystemPlugin members

        public override void CreateFileSystemStructure(IProject project)
        {
            // Make sure the src directory always exists
            fileSystem.CreateDirectory(new DirectoryInfo(project.ToAbsolutePath(Locations.GetJavaSourceDirectory())).FullName);
        }

        /// <summary>
        /// The mode argument is ignored, and the method reports success whether or not the old file
        /// was present.
        /// </summary>
        public override bool Synchronize(IProject project, SynchronizeMode mode)
        {
            var javaSrcDir = project.ToAbsolutePath(Locations.GetJavaSourceDirectory());

            // Delete legacy /javasource/com/zenranix/core/Core.java generated code.
            var outFile = Path.Combine(javaSrcDir, "com", "zenranix", "core", "Core.java");
            // Deleting only after the existence check means a project without the old file passes
            // through unchanged.
            if (System.IO.File.Exists(outFile))
                System.IO.File.Delete(outFile);

            return true;
        }

        public override IEnumerable<PackageFileBase> GetModuleFiles(string projectDir, IModule module)
        {
            // Each path comes from the Java files manager, which keeps only a module's non-proxy
            // files, so proxies are not listed here.
            return javaFilesManager.GetRelativeFilePaths(module).Select(filePath => new PackageFileFromDisk(filePath));
        }

        public override Zenranix.Modeler.Utility.Option<string> GetModuleDirectory(string moduleName)
        {
            // The module name is lowercased, so module "MyModule" maps to javasource/mymodule.
            return Path.Combine("javasource", moduleName.ToLowerInvariant());
        }

        public override IEnumerable<string> GetProjectFiles(IProject project)
        {
            var projectDir = project.ProjectDir;
            var files = new List<string>();

            // Everything found under the project's javasource folder is collected, not only
            // generated files, and projectDir is passed as the base alongside the output list.
            DependencyUtil.CollectFiles(Path.Combine(projectDir, "javasource"), files, projectDir);
            return files;
        }

        #endregion
    }
}
