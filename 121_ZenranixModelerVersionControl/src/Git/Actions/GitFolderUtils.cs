/*
 * Reads and copies Git's on-disk bookkeeping under a working tree's .git folder. Rebase progress
 * comes from small files in .git/rebase-merge: step number, total steps, stopped commit, message
 * and branch name. Merge, cherry-pick and revert heads come from marker files in .git itself.
 * Every one of these reads goes through GetTextFromFile, which returns an empty string when the
 * file is absent. CopyDirectoryWithGitFolderOnly finds a .git folder, clears any .git in the
 * destination with DeleteGitFolder, then clones the tree with the recursive
 * CopyDirectoryWithFiles, and removes the destination when that copy fails.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.VersionControl.Git.Actions;

[Service]
internal class GitFolderUtils : IGitFolderUtils
{
    private const string REBASE_MERGE_FOLDER = "rebase-merge";
    private const string END_FILE = "end";
    private const string MSGNUM_FILE = "msgnum";
    private const string SHA_FILE = "stopped-sha";
    private const string MESSAGE_FILE = "message";
    private const string HEAD_NAME_FILE = "head-name";
    private const string MERGE_HEAD_FILE = "MERGE_HEAD";
    private const string CHERRY_PICK_HEAD_FILE = "CHERRY_PICK_HEAD";
    private const string REVERT_HEAD_FILE = "REVERT_HEAD";
    private readonly IFileSystem fileSystem;
    private readonly ILogger logger;

    public GitFolderUtils(
        IFileSystem fileSystem,
        ILogManager logManager)
    {
        this.fileSystem = fileSystem;
        this.logger = logManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// Only builds the path and does not check that it exists; its result is the rebaseFolder
    /// argument that the step getters below expect.
    /// </summary>
    public string GetGitRebaseMergeDirectory(string workingDirectory)
    {
        var gitFolder = Path.Combine(workingDirectory, ".git");
        return Path.Combine(gitFolder, REBASE_MERGE_FOLDER);
    }

    /// <summary>
    /// Returns 0 when the file is missing or does not hold a whole number, so 0 also means no step
    /// is known.
    /// </summary>
    public long GetRebaseCurrentStepIndex(string rebaseFolder)
    {
        return this.GetNumberFromFile(rebaseFolder, MSGNUM_FILE);
    }

    public long GetRebaseTotalSteps(string rebaseFolder)
    {
        return this.GetNumberFromFile(rebaseFolder, END_FILE);
    }

    public string GetRebaseCurrentStepSHA(string rebaseFolder)
    {
        return this.GetTextFromFile(rebaseFolder, SHA_FILE);
    }

    public string GetRebaseCurrentStepMessage(string rebaseFolder)
    {
        return this.GetTextFromFile(rebaseFolder, MESSAGE_FILE);
    }

    public string GetRebaseHeadName(string rebaseFolder)
    {
        return this.GetTextFromFile(rebaseFolder, HEAD_NAME_FILE);
    }

    public string GetMergeHead(string repositoryFolder)
    {
        var gitFolder = Path.Combine(repositoryFolder, ".git");
        return this.GetTextFromFile(gitFolder, MERGE_HEAD_FILE);
    }

    public string GetCherryPickHead(string repositoryFolder)
    {
        var gitFolder = Path.Combine(repositoryFolder, ".git");
        return this.GetTextFromFile(gitFolder, CHERRY_PICK_HEAD_FILE);
    }

    public Result<Nothing, VersionControlError> CopyDirectoryWithGitFolderOnly(string repositoryFolder, string destination)
    {
        // Failures stored here, rather than returned directly, go through the cleanup at the end
        // that deletes the destination.
        Result<Nothing, VersionControlError>? failure = null;
        try
        {
            var directory = new DirectoryInfo(repositoryFolder);
            if (!directory.Exists)
            {
                return NewResult.Error(new VersionControlError($"Cannot find directory '{repositoryFolder}'"));
            }

            Directory.CreateDirectory(destination);

            // Searches recursively and takes the first directory named .git anywhere beneath the
            // repository folder, not only at its top level.
            var gitDirectory = directory.GetDirectories(".git", SearchOption.AllDirectories).FirstOrDefault();
            if (gitDirectory == null || !gitDirectory.Exists)
            {
                return NewResult.Error(new VersionControlError("Cannot find directory '.git'"));
            }

            //delete .git folder in destination directory first
            this.DeleteGitFolder(destination);

            var newGitDirectory = Path.Combine(destination, gitDirectory.Name);
            // The helper's CopyTo does not overwrite, which is why the destination's old .git is
            // removed first; if that removal failed, leftover files make this copy fail instead.
            var error = CopyDirectoryWithFiles(gitDirectory.FullName, newGitDirectory);
            if (error.IsError)
            {
                failure = error;
            }
        }
        catch (Exception ex)
        {
            failure = NewResult.Error(new VersionControlError(ex));
        }

        // Any recorded failure, from the copy or from an exception, deletes the whole destination
        // tree recursively, not just the new .git folder.
        if (failure.HasValue)
        {
            Directory.Delete(destination, true);
            return failure.Value;
        }

        return NewResult.Ok();
    }

    /// <summary>
    /// Treats a missing repository folder and a missing .git folder as success, so it can be called
    /// on a fresh destination; only exceptions become error results.
    /// </summary>
    public Result<Nothing, VersionControlError> DeleteGitFolder(string repositoryFolder)
    {
        try
        {
            var repoDirectory = new DirectoryInfo(repositoryFolder);
            if (!repoDirectory.Exists)
            {
                return NewResult.Ok();
            }

            // Uses the same recursive search as the copy method, so the first .git found at any
            // depth is the one deleted.
            var gitFolder = repoDirectory.GetDirectories(".git", SearchOption.AllDirectories).FirstOrDefault();
            if (gitFolder != null && gitFolder.Exists)
            {
                // The delete runs as a single callback inside WithAllowedPath for the .git
                // folder's full path.
                this.fileSystem.WithAllowedPath(gitFolder.FullName, () => this.fileSystem.DeleteDirectory(gitFolder.FullName));
            }

            return NewResult.Ok();
        }
        catch (Exception ex)
        {
            return NewResult.Error(new VersionControlError(ex));
        }
    }

    public string GetRevertHead(string repositoryFolder)
    {
        var gitFolder = Path.Combine(repositoryFolder, ".git");
        return this.GetTextFromFile(gitFolder, REVERT_HEAD_FILE);
    }

    /// <summary>
    /// Copies files first, then recurses into each subdirectory. A failing subdirectory has already
    /// deleted its own copy, the loop carries on with the rest, and the last error is kept. This
    /// level then deletes its destination too, so a failure at any depth unwinds the whole copy.
    /// </summary>
    private static Result<Nothing, VersionControlError> CopyDirectoryWithFiles(string source, string destination)
    {
        Result<Nothing, VersionControlError>? failure = null;
        try
        {
            var directory = new DirectoryInfo(source);
            if (!directory.Exists)
            {
                return NewResult.Error(new VersionControlError($"No source directory '{source}'"));
            }

            Directory.CreateDirectory(destination);
            foreach (var file in directory.GetFiles("*"))
            {
                // FileInfo.CopyTo without an overwrite flag throws if the target exists, and the
                // catch turns that into an error result.
                file.CopyTo(Path.Combine(destination, file.Name));
            }

            foreach (var subDirectory in directory.GetDirectories())
            {
                var newDestination = Path.Combine(destination, subDirectory.Name);
                var error = CopyDirectoryWithFiles(subDirectory.FullName, newDestination);
                if (error.IsError)
                {
                    failure = error;
                }
            }
        }
        catch (Exception ex)
        {
            failure = NewResult.Error(new VersionControlError(ex));
        }

        if (failure.HasValue)
        {
            Directory.Delete(destination, true);
            return failure.Value;
        }

        return NewResult.Ok();
    }

    /// <summary>
    /// A missing file yields an empty string, which TryParse rejects, so missing and malformed
    /// files both log at debug level and return 0. For example, file text "3\n" is trimmed to "3"
    /// and returns 3.
    /// </summary>
    private long GetNumberFromFile(string dir, string fileName)
    {
        var endStepFile = Path.Combine(dir, fileName);
        var text = this.GetTextFromFile(dir, fileName);
        if (long.TryParse(text, out var step))
        {
            return step;
        }

        this.logger.Debug($"The text from '{endStepFile}' is not long: {text}");
        return 0;
    }

    private string GetTextFromFile(string dir, string fileName)
    {
        var endStepFile = Path.Combine(dir, fileName);
        if (!this.fileSystem.FileExists(endStepFile))
        {
            this.logger.Debug($"File '{endStepFile}' is not found");
            return string.Empty;
        }

        // Trims only spaces and '\n' from both ends; a carriage return or tab stays in the
        // returned text.
        return this.fileSystem.ReadAllText(endStepFile).Trim(' ', '\n');
    }
}
