/*
 * Acts for paths inside Git projects when the application moves, deletes or reverts files. A path
 * is handled when the Git project info provider accepts the nearest existing file or folder at or
 * above it, so paths that no longer exist can still qualify. Moves and deletes go straight to the
 * file system and leave the Git index alone. Only Revert works through Git, checking the path out
 * of the current branch.
 */
namespace Zenranix.Modeler.VersionControl.Git
{
    using System.IO;
    using LibGit2Sharp;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.VersionControl.Operations.Git;

    /// <summary>
    /// A versioned resource handler that operations on files and directories under Git version control.
    /// </summary>
    [Service]
    class GitVersionedResourceHandler : IVersionedResourceHandler
    {
        readonly IGitProjectVersioningInfoProvider gitProjectVersioningInfoProvider;
        readonly IFileSystem fileSystem;

        public GitVersionedResourceHandler(
            IGitProjectVersioningInfoProvider gitProjectVersioningInfoProvider,
            IFileSystem fileSystem)
        {
            this.gitProjectVersioningInfoProvider = gitProjectVersioningInfoProvider;
            this.fileSystem = fileSystem;
        }

        public bool CanHandle(string path)
        {
            // For a deleted "C:\p\m\a.txt" whose folder still exists, "C:\p\m" is checked. If no
            // ancestor exists at all, the result is false.
            return this.FindFirstExistingPathInTree(path).Select(gitProjectVersioningInfoProvider.TryGetInfo).TryGetValue(out var result) && result.Successful;
        }

        public void MoveFile(string srcFilePath, string dstFilePath)
        {
            this.fileSystem.MoveFile(srcFilePath, dstFilePath);
        }

        public void MoveDirectory(string srcDir, string dstDir)
        {
            this.fileSystem.MoveDirectory(srcDir, dstDir);
        }

        public void DeleteFile(string filePath)
        {
            fileSystem.DeleteFile(filePath);
        }

        public void DeleteDirectory(string dir)
        {
            fileSystem.DeleteDirectory(dir);
        }

        /// <summary>
        /// Reverts the specified file to its last committed (versioned) state under version control.
        /// </summary>
        /// <param name="path"><inheritdoc /></param>
        public void Revert(string path)
        {
            // Discover searches upward from the nearest existing path to find the repository, so a
            // file that was deleted can still be restored.
            string repositoryPath = FindFirstExistingPathInTree(path).Select(Repository.Discover).Value;
            string relativePath = GitUtils.GetRelativeFilePath(path, repositoryPath);
            using (var repository = new Repository(repositoryPath))
            {
                var co = new CheckoutOptions
                {
                    CheckoutModifiers = CheckoutModifiers.Force
                };

                // Force makes the checkout overwrite local changes to the path with the version
                // from the current branch.
                repository.CheckoutPaths(repository.Head.FriendlyName, new[] { relativePath }, co);
            }
        }

        Option<string> FindFirstExistingPathInTree([NotNull] string path)
        {
            if (this.fileSystem.FileExists(path) || this.fileSystem.DirectoryExists(path))
            {
                return Option.Some(path);
            }

            // Once the path itself is gone, only folders are tried. GetDirectoryName returns null
            // above the root, which ends the walk with None.
            path = Path.GetDirectoryName(path);
            while (path != null)
            {
                if (this.fileSystem.DirectoryExists(path))
                {
                    return Option.Some(path);
                }

                path = Path.GetDirectoryName(path);
            }

            return Option.None;
        }
    }
}
