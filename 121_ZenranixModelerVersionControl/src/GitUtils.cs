/*
 * Path helpers for the git integration. They convert paths for git and for git config, name the
 * conflict cache folders used to show .mpr diffs, and check ref path lengths and directory
 * existence. The methods share no state.
 */
using System;
using System.IO;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    internal static class GitUtils
    {
        public static string GetRelativeFilePath(string filePath, string repositoryPath)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(repositoryPath);
            // Accepts either the working directory or its .git folder, matched case-insensitively.
            // For C:\proj\.git the base becomes C:\proj, and the relative result has its
            // separators turned into forward slashes.
            if (StringUtil.EqualsIgnoreCase(directoryInfo.Name, GitConstants.GIT_FOLDER))
            {
                repositoryPath = directoryInfo.Parent?.FullName.ThrowIfNull();
            }

            return PathUtil.ToUnixStyle(PathUtil.ToRelativePath(filePath, repositoryPath));
        }

        public static MergeSpecificFilePaths GetConflictedMprsFilePaths(string projectFilePath)
        {
            string projectDirectory = Path.GetDirectoryName(projectFilePath).ThrowIfNull();
            string projectName = Path.GetFileName(projectFilePath);
            // Only the base and theirs folders are used. The mine side is the project file itself,
            // while base and theirs are copies with the same file name in the cache folders.
            var (baseDirectoryPath, mineDirectoryPath, theirsDirectoryPath) = GetConflictingMprsDirectoryPaths(projectDirectory);

            string baseProjectFilePath = Path.Combine(baseDirectoryPath, projectName);
            string theirsProjectFilePath = Path.Combine(theirsDirectoryPath, projectName);

            return new MergeSpecificFilePaths(baseProjectFilePath, projectFilePath, theirsProjectFilePath);
        }

        /// <summary>
        /// Retrieves the mpr file paths that Diff Modeler will use to show diffs
        /// </summary>
        /// <param name="workingDirectory"> Must be the directory containing the .mpr</param>
        public static MergeSpecificFileDirectoryPaths GetConflictingMprsDirectoryPaths(string workingDirectory)
        {
            string mprCacheDirectory = Path.Combine(workingDirectory, GitConstants.CONFLICT_CACHE_DIRECTORY_NAME);

            string baseDirectoryPath = Path.Combine(mprCacheDirectory, "conflict_base");
            // The theirs side lives in a folder named conflict_head. For C:\app the base folder is
            // C:\app\.zenranix-cache\merging-diff\conflict_base.
            string theirsDirectoryPath = Path.Combine(mprCacheDirectory, "conflict_head");
            string mineDirectoryPath = Path.Combine(mprCacheDirectory, "conflict_mine");

            return new MergeSpecificFileDirectoryPaths(baseDirectoryPath, mineDirectoryPath, theirsDirectoryPath);
        }

        /// <summary>
        /// Checks if the branch name would overflow the max path of a file.
        /// This will allow us to detect if git clone fails with a permission denied error.
        ///
        /// NOTE: Accounting for longer file name length than 255.
        /// </summary>
        public static bool IsBranchNameTooLong(string projectDirectory, string remoteName, string branchName)
        {
            var gitBranchPath = Path.Combine(projectDirectory, GitConstants.GIT_FOLDER, GitConstants.REFS_FOLDER, GitConstants.REMOTES_FOLDER, remoteName, branchName);
            // The limit is a fixed 250 characters for the whole path. With projectDirectory C:\p,
            // remote origin and branch feature/x, the path checked is
            // C:\p\.git\refs\remotes\origin\feature/x.
            return gitBranchPath.Length > 250;
        }

        public static string GetHeadRefPath(string remoteName)
        {
            // For remote origin this gives refs/remotes/origin/HEAD.
            return GitConstants.REFS_REMOTES_PATH + remoteName + "/" + GitConstants.HEAD_REF_NAME;
        }

        public static bool IsExists(this string directory)
        {
            // Null, empty and whitespace-only strings return false without touching the disk.
            return string.IsNullOrWhiteSpace(directory) == false && Directory.Exists(directory);
        }

        public static string FormatFilePathForGitConfig(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) == false)
            {
                filePath = Path.GetFullPath(filePath);
                string drive = Path.GetPathRoot(filePath) ?? string.Empty;
                // For C:\work\app the root C:\ becomes /C\, and the replace and slash swap give
                // /C/work/app, which is then wrapped in single quotes. Null or whitespace input
                // comes back unchanged.
                string unixDrive = "/" + drive.Replace(":", string.Empty);

                filePath = "'" + filePath.Replace(drive, unixDrive).Replace("\\", "/") + "'";
            }

            return filePath;
        }
    }
}
