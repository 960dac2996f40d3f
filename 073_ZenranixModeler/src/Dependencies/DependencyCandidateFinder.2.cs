/*
 * Lists the files a module could declare as dependencies: its action files, the project's resource
 * files and the user library files, each collected relative to the project directory and then
 * filtered against the set of paths that the code files managers already include for the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Dependencies
{
	[Service]
	public class DependencyCandidateFinder : IDependencyCandidateFinder
	{
		private readonly IEnumerable<ICodeFilesManager> codeFilesManagers;
		private readonly IEnumerable<IActionFileInfo> actionFileInfos;
		private readonly IFilesCollector filesCollector;

		public DependencyCandidateFinder(
			IEnumerable<ICodeFilesManager> codeFilesManagers, 
			IEnumerable<IActionFileInfo> actionFileInfos, 
			IFilesCollector filesCollector)
		{
			this.codeFilesManagers = codeFilesManagers;
			this.actionFileInfos = actionFileInfos;
			this.filesCollector = filesCollector;
		}

		public IEnumerable<String> GetDependencyCandidates(Core.IModule module)
		{
			Core.IProject project = module.GetProject();
			var projectDir = project.ProjectDir;

			// Materialized once as a set, so the per-file filter below reuses it instead of asking
			// every manager again for each candidate.
			var automaticallyIncludedFiles = codeFilesManagers.SelectMany(codeFilesManager => codeFilesManager.GetRelativeFilePaths(project)).ToSet();
			// The SelectMany is deferred, so the action directories are only collected when the
			// caller enumerates the returned sequence.
			IEnumerable<string> moduleActionFiles = actionFileInfos.SelectMany(fileInfo => filesCollector.CollectFiles(fileInfo.GetModuleActionDirectory(module, false), projectDir));
			IEnumerable<string> resourceFiles = filesCollector.CollectFiles(Locations.GetResourcesDirectory(project, false), projectDir);
			IEnumerable<string> libraryFiles = filesCollector.CollectFiles(Locations.GetUserLibDirectory(project), projectDir);

			return moduleActionFiles.Concat(resourceFiles).Concat(libraryFiles).Where(f => DependencyUtil.ShouldInclude(f, automaticallyIncludedFiles, projectDir));
		}
	}
}
