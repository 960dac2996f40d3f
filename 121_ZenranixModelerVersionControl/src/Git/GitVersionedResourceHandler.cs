/*
 * Handles file operations for resources inside Git projects. Whether a path is handled is decided
 * by walking up to the nearest existing file or folder and asking the versioning info provider
 * about it. Moves and deletes go straight to the file system with no Git involvement. Revert
 * locates the enclosing repository with LibGit2Sharp and force-checks-out the single path from the
 * current branch.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Operations.Git;

namespace Zenranix.Modeler.VersionControl.Git;

[Service, SuppressMessage("Code Quality", "IDE0051:Remove unused private members", Justification = "Used by dependency injection framework")]
internal class GitVersionedResourceHandler : IVersionedResourceHandler
{
    private readonly IGitProjectVersioningInfoProvider gitProjectVersioningInfoProvider;
    private readonly IFileSystem fileSystem;

    public GitVersionedResourceHandler(
        IGitProjectVersioningInfoProvider gitProjectVersioningInfoProvider, 
        IFileSystem fileSystem)
    {
        this.gitProjectVersioningInfoProvider = gitProjectVersioningInfoProvider;
        this.fileSystem = fileSystem;
    }
    
    public bool CanHandle(string path)
    {
        // The path may name a file that does not exist yet, so the nearest existing ancestor is
        // checked instead.
        if (FindFirstExistingPathInTree(path).TryGetValue(out var pathInTree))
        {
            return gitProjectVersioningInfoProvider.TryGetInfo(pathInTree).Successful;
        }

        return false;
    }

    public void MoveFile(string srcFilePath, string dstFilePath) => 
        fileSystem.MoveFile(srcFilePath, dstFilePath);

    public void MoveDirectory(string srcDir, string dstDir) => 
        fileSystem.MoveDirectory(srcDir, dstDir);

    public void DeleteFile(string filePath) => 
        fileSystem.DeleteFile(filePath);

    public void DeleteDirectory(string dir) => 
        fileSystem.DeleteDirectory(dir);

    public void Revert(string path)
    {
        // Discover searches upward from the nearest existing path for the enclosing repository and
        // returns its location, which is then used for the relative path and to open the
        // repository.
        var projectDir = FindFirstExistingPathInTree(path).Select(global::LibGit2Sharp.Repository.Discover).Value;
        var relativePath = GitUtils.GetRelativeFilePath(path, projectDir);

        using var repository = new global::LibGit2Sharp.Repository(projectDir);

        // Force makes the checkout overwrite local modifications to the path instead of stopping
        // on them.
        var options = new global::LibGit2Sharp.CheckoutOptions {CheckoutModifiers = global::LibGit2Sharp.CheckoutModifiers.Force};
        // Checks out only the given relative path from the branch Head names, restoring its
        // committed content.
        repository.CheckoutPaths(repository.Head.FriendlyName, new[] { relativePath }, options);
    }
    
    // As the new files(not in Git repository) are created in git changesets,
    // we cannot use FileExists for new files/untracked files, 
    // that's why we need to find first existing path in the path tree
    private Option<string> FindFirstExistingPathInTree(string path)
    {
        if (fileSystem.FileExists(path) || fileSystem.DirectoryExists(path))
        {
            return Option.Some(path);
        }

        // Example: for "C:\p\new\a.txt" where only "C:\p" exists, the loop tries "C:\p\new", then
        // "C:\p" and returns it; GetDirectoryName gives null past the root, which ends the loop
        // with None.
        path = Path.GetDirectoryName(path);
        while (path != null)
        {
            if (fileSystem.DirectoryExists(path))
            {
                return Option.Some(path);
            }

            path = Path.GetDirectoryName(path);
        }

        return Option.None;
    }
}
