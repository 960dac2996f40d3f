/*
 * Lists project-relative files a module may depend on: files under each action-file info's module
 * action directory, the resources directory and the user library directory, plus paths reported by
 * each file system plugin, all filtered through DependencyUtil.ShouldInclude. The result is a lazy
 * LINQ chain, so the scans inside the SelectMany lambdas run only when the caller enumerates it.
 * The automatically included set and the resources and user library scans are built during the
 * call itself.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Dependencies
{
    [Service]
    public class DependencyCandidateFinder : IDependencyCandidateFinder
    {
        private readonly IEnumerable<ICodeFilesManager> codeFilesManagers;
        private readonly IEnumerable<IActionFileInfo> actionFileInfos;
        private readonly IEnumerable<IFileSystemPlugin> fileSystemPlugins;
        private readonly IFilesCollector filesCollector;
        
        public DependencyCandidateFinder(
            IEnumerable<ICodeFilesManager> codeFilesManagers,
            IEnumerable<IActionFileInfo> actionFileInfos,
            IEnumerable<IFileSystemPlugin> fileSystemPlugins,
            IFilesCollector filesCollector)
        {
            this.codeFilesManagers = codeFilesManagers;
            this.actionFileInfos = actionFileInfos;
            this.fileSystemPlugins = fileSystemPlugins;
            this.filesCollector = filesCollector;
        }

        public IEnumerable<string> GetDependencyCandidates(IModule module)
        {
            IProject project = module.GetProject();

            //Files according to plugins
            string projectDir = project.ProjectDir;
            // Every path returned by the code-files managers is gathered into a set so the filter
            // step can look each candidate up quickly; duplicates across managers collapse.
            HashSet<string> automaticallyIncludedFiles = codeFilesManagers.SelectMany(codeFilesManager => codeFilesManager.GetRelativeFilePaths(project)).ToSet();
            // Each directory is made absolute with ProjectUtil.ToAbsolutePath before scanning, and
            // the collector hands back paths relative to projectDir.
            IEnumerable<string> pluginfiles = actionFileInfos.SelectMany(fileInfo => filesCollector.CollectFiles(ProjectUtil.ToAbsolutePath(project, fileInfo.GetModuleActionDirectory(module, true)), projectDir))
                .Concat(filesCollector.CollectFiles(ProjectUtil.ToAbsolutePath(project, Locations.GetResourcesDirectory()), projectDir))
                .Concat(filesCollector.CollectFiles(ProjectUtil.ToAbsolutePath(project, Locations.GetUserLibDirectory()), projectDir))
                .Concat(fileSystemPlugins.SelectMany(fileSystemPlugin => fileSystemPlugin.GetModuleDependencies(projectDir, module)));

            // Each candidate is filtered with DependencyUtil.ShouldInclude, which also receives
            // the automatically included set and projectDir.
            return pluginfiles.Where(f => DependencyUtil.ShouldInclude(f, automaticallyIncludedFiles, projectDir));
        }
    }
}
