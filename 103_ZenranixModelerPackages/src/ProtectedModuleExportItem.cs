/*
 * Describes how one protected module is exported: where its module file is written and which
 * directories and files go with it. Create asks every file system plugin for the module's
 * directory, then keeps only the module's dependency candidates that lie inside one of those
 * directories. The private constructor derives the export and solution paths from the module name.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Dependencies;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.Packages
{
    public class ProtectedModuleExportItem : IProtectedModuleExportItem
    {
        public IModule Module { get; }
        public string RelativeExportPath { get; }
        /// <summary>
        /// Computed on each read from the module's project, so it follows the project location
        /// instead of storing an absolute path.
        /// </summary>
        public string AbsoluteExportPath => ProjectUtil.ToAbsolutePath(Module.GetProject(), RelativeExportPath);
        public string RelativeSolutionPath { get; }
        public IEnumerable<string> ModuleDirectories { get; }
        public IEnumerable<string> AdditionalFiles { get; }

        public static IProtectedModuleExportItem Create(IFileSystemPluginRegistry fileSystemPluginRegistry, IDependencyCandidateFinder dependencyCandidateFinder, IModule module, string relativeExportBasePath)
        {
            // Plugins that have no directory for this module are skipped, and the set removes
            // duplicate directories that several plugins report.
            var moduleDirectories = fileSystemPluginRegistry.Plugins.SelectNotNull(p => p.GetModuleDirectory(module.Name).ValueOrDefault()).ToSet();
            // Candidates that lie outside every module directory are dropped, so AdditionalFiles
            // holds only files inside the module's own folders.
            var moduleFiles = dependencyCandidateFinder.GetDependencyCandidates(module).Where(f => moduleDirectories.Any(m => PathUtil.IsInRootPath(f, m))).ToSet();
            return new ProtectedModuleExportItem(module, relativeExportBasePath, moduleDirectories, moduleFiles);
        }

        private ProtectedModuleExportItem(IModule module, string relativeExportBasePath, IEnumerable<string> moduleDirectories, IEnumerable<string> additionalFiles)
        {
            Module = module;
            var fileName = Module.Name + ".mxmodule";
            // For a module "Sales" and a base path ".zenranix-cache/x1", the export path is that
            // base joined with "Sales.mxmodule", and the solution path below is "modules" joined
            // with the same file name.
            RelativeExportPath = Path.Combine(relativeExportBasePath, fileName);
            RelativeSolutionPath = Path.Combine("modules", fileName);
            ModuleDirectories = moduleDirectories;
            AdditionalFiles = additionalFiles;
        }
    }
}
