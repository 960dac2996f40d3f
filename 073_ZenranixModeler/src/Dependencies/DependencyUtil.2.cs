/*
 * Lists the files that could be packaged with a module as dependencies. It walks the module's
 * action directories and the project's resources and user library directories, records every file
 * as a path relative to the project directory, and then filters out files managed as code files,
 * version-control files, thumbnail caches and directories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Dependencies
{


	public static class DependencyUtil
    {

        /// <summary>
        /// File name dropped by ShouldInclude, compared against the final path segment only.
        /// </summary>
        internal const string THUMBS_DB_FILE_NAME = "Thumbs.db";

        public static List<string> GetDependencyCandidates(IModule module)
		{
			var codeFilesManagers = ServiceLocator.Resolve<IEnumerable<ICodeFilesManager>>();
			var actionFileInfos = ServiceLocator.Resolve<IEnumerable<IActionFileInfo>>();
			var project = module.GetProject();
			var projectDir = project.ProjectDir;
			var result = new List<string>();
			// Every code-file manager contributes relative paths. These match the collected files
			// only because CollectFiles also stores paths relative to the project directory.
			var ignoreFiles = codeFilesManagers.SelectMany(codeFilesManager => codeFilesManager.GetRelativeFilePaths(project)).ToSet();
			
			// Action directories are asked for with false as the second argument, then resources
			// and user libraries are added. The result keeps that order.
			actionFileInfos.ForEach(fileInfo => CollectFiles(fileInfo.GetModuleActionDirectory(module, false), result, projectDir));
			CollectFiles(project.ToAbsolutePath(Projects.Locations.GetResourcesDirectory()), result, projectDir);
			CollectFiles(project.ToAbsolutePath(Projects.Locations.GetUserLibDirectory()), result, projectDir);
			// FindAll keeps the order in which the files were collected.
			return result.FindAll(f => ShouldInclude(f, ignoreFiles, projectDir));
		}

		public static IEnumerable<string> CollectFiles(string directory, string projectDir)
		{
			var fileList = new List<string>();
			CollectFiles(directory, fileList, projectDir);
			return fileList;
		}

		public static void CollectFiles(string directory, List<string> files, string projectDir)
		{
			// A directory that does not exist adds nothing and does not throw. Files in all
			// subdirectories are added.
			if (Directory.Exists(directory)) {
				foreach (var file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories)) {
					files.Add(file.ToRelativePath(projectDir));
				}
			}
		}

		/// <summary>
		/// Decides whether a relative path stays a candidate, testing the rules in order.
		/// </summary>
		public static bool ShouldInclude(string file, HashSet<string> ignoreFiles, string projectPath)
		{
			if (ignoreFiles.Contains(file))
				return false;
			// This is a substring test, so "resources/.svn/entries" is excluded wherever ".svn"
			// appears in the path.
			if (file.Contains(".svn"))
				return false;
			// For example, "userlib/Thumbs.db" is excluded, but "userlib/thumbs.db" is not,
			// because == compares case-sensitively.
			if (Path.GetFileName(file) == THUMBS_DB_FILE_NAME)
				return false;
			// Excludes a path that names an existing directory under the project.
			if (Directory.Exists(Path.Combine(projectPath, file)))
				return false;
			return true;
		}
	}
}
