/*
 * Path helpers for the Git integration. They make a file path relative to the working directory,
 * locate the cached base and head copies used for conflict diffs, and check a remote branch ref
 * path against a length limit.
 */
using System.IO;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using LibGit2Sharp;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.VersionControl
{
    internal static class GitUtils
    {
        /// <summary>
        /// gets the path to a file, relative to the given repository path
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="repositoryPath">The repository path.</param>
        public static string GetRelativeFilePath(string filePath, string repositoryPath)
        {
            var dir = new DirectoryInfo(repositoryPath);
            // When the given path is the .git folder itself, its parent is used, so paths come out
            // relative to the working tree. A .git folder with no parent leaves repositoryPath
            // null.
            if (StringUtil.EqualsIgnoreCase(dir.Name, GitConstants.GIT_FOLDER))
            {
                repositoryPath = dir.Parent == null ? null : ObjectUtil.ThrowIfNull(dir.Parent.FullName);
            }
            return PathUtil.ToUnixStyle(PathUtil.ToRelativePath(filePath, repositoryPath));
        }

        public static (string Base, string Head) GetConflictedMprsFilePaths(string? projectFilePath)
        {
            // For project file "C:\P\App.mpr", this yields "C:\P\.zenranix-cache\merging-diff" on
            // Windows, with conflict_base and conflict_head inside it.
            var cacheDirectory = Path.Combine(
                ObjectUtil.ThrowIfNull(Path.GetDirectoryName(projectFilePath)),
                GitConstants.CONFLICT_CACHE_DIRECTORY_NAME
            );

            var unfilteredMprBasePath = Path.Combine(cacheDirectory, "conflict_base");
            var unfilteredMprHeadPath = Path.Combine(cacheDirectory, "conflict_head");

            return (unfilteredMprBasePath, unfilteredMprHeadPath);
        }

        public static bool IsBranchNameTooLong(string projectDirectory, string remoteName, string branchName)
        {
            // Builds the path the remote ref would take,
            // projectDirectory\.git\refs\remotes\<remote>\<branch>, and reports true when its
            // length exceeds 250 characters.
            return Path.Combine(
                projectDirectory,
                GitConstants.GIT_FOLDER,
                GitConstants.REFS_FOLDER,
                GitConstants.REMOTES_FOLDER,
                remoteName,
                branchName).Length > 250;
        }
    }
}
