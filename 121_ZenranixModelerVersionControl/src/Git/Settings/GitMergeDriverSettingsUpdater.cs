/*
 * Installs and removes Git configuration for two custom merge drivers in a repository: one for
 * .mpr files that runs a located mx.exe, and one for .mxunit files. The project overload checks
 * the project and its versioning, then hands the project's folder to the working-directory
 * overload. That overload writes five config values in sequence, stopping at the first error, and
 * then adds attribute lines to .git/info/attributes. Removal strips those lines from the
 * attributes files, deleting a file that holds nothing else, and unsets the driver keys. Both
 * paths also clean .git/.gitattributes and may clear core.attributesfile, and they turn exceptions
 * into error results.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git.Settings;

[Service]
internal class GitMergeDriverSettingsUpdater : IGitMergeDriverSettingsUpdater, IGitSettingsUpdater
{
    /// <summary>
    /// notes.rewriteRef tells Git which notes ref to carry over to the new commits when commits are
    /// rewritten, for example by rebase or amend.
    /// </summary>
    private const string CONFIG_NOTES_REWRITE_REFS = "notes.rewriteRef";
    private const string CONFIG_NOTES_REWRITE_REFS_VALUE = "refs/notes/mx_metadata";

    private const string CONFIG_MERGE_CUSTOM_NAME = "merge.studiopro.name";

    private const string CONFIG_MERGE_CUSTOM_NAME_VALUE =
        "custom merge driver for studio pro mpr file";

    private const string CONFIG_MERGE_CUSTOM_DRIVER = "merge.studiopro.driver";

    /// <summary>
    /// {0} receives the mx.exe path from GetMxExePath; Git substitutes %O, %A and %B with the
    /// ancestor, current and other versions, and %S, %X and %Y with their conflict labels.
    /// </summary>
    private const string CONFIG_MERGE_CUSTOM_DRIVER_VALUE =
        "{0} git-merge %O %A %B %S %X %Y";

    private const string CONFIG_MERGE_CUSTOM_MPR_CONTENT_NAME =
        "merge.studiopromprcontent.name";

    private const string CONFIG_MERGE_CUSTOM_MPR_CONTENT_NAME_VALUE =
        "custom merge driver for studio pro mxunit files";

    private const string CONFIG_MERGE_CUSTOM_MPR_CONTENT_DRIVER =
        "merge.studiopromprcontent.driver";

    /// <summary>
    /// The .mxunit driver runs "true", which exits with success without touching %A, so Git keeps
    /// the current side's version with no conflict reported.
    /// </summary>
    private const string CONFIG_MERGE_CUSTOM_MPR_CONTENT_DRIVER_VALUE =
        "true";

    private const string GIT_ATTRIBUTE_FILE_CONTENT_MPR =
        "*.mpr merge=studiopro";

    /// <summary>
    /// The two spaces are part of the entry; every Contains, equality and Replace check below
    /// matches this exact text, so a line written with one space is not recognized.
    /// </summary>
    private const string GIT_ATTRIBUTE_FILE_CONTENT_MPR_CONTENT =
        "*.mxunit  merge=studiopromprcontent";

    private const string CONFIG_CORE_ATTRIBUTES_FILE = "core.attributesfile";
    /// <summary>
    /// Only this exact value is ever unset; any other core.attributesfile setting is left in place.
    /// </summary>
    private const string CONFIG_CORE_ATTRIBUTES_FILE_VALUE = "~/.gitattributes";

    /// <summary>
    /// The field is static, so once found the path is reused by every instance for the life of the
    /// process; an empty value means it has not been looked up yet.
    /// </summary>
    private static string mxExePath = string.Empty;
    private readonly object syncObject;
    private readonly IFileSystem fileSystem;
    private readonly IVersionControlManager versionControlManager;
    private readonly IGitRepositoryService gitRepositoryService;
    private readonly IMetadataRetriever metadataRetriever;

    public GitMergeDriverSettingsUpdater(
        IFileSystem fileSystem,
        IVersionControlManager versionControlManager,
        IGitRepositoryService gitRepositoryService,
        IMetadataRetriever metadataRetriever)
    {
        this.fileSystem = fileSystem;
        this.versionControlManager = versionControlManager;
        this.gitRepositoryService = gitRepositoryService;
        this.metadataRetriever = metadataRetriever;
        this.syncObject = new object();
    }

    /// <summary>
    /// A null project or a project whose file is not under a supported version control system
    /// returns an error result instead of throwing.
    /// </summary>
    public Result<Nothing, VersionControlError> UpdateSettings(IProject project)
    {
        if (project == null)
        {
            return NewResult.Error(new VersionControlError("Project should not be null."));
        }

        if (!versionControlManager.GetProjectVersioningInfo(project.FilePath)
                .IsVersionedAndSupported(versionControlManager))
        {
            return NewResult.Error(new VersionControlError("The project is not with a version control system or the system is not supported."));
        }

        // This overload installs the merge drivers and attribute entries through the string
        // overload.
        return UpdateSettings(Path.GetDirectoryName(project.FilePath));
    }

    /// <summary>
    /// The config writes run in this order, and the first failing result is returned as is; values
    /// written before it stay set, because nothing rolls them back. The attribute files are touched
    /// only after all five succeed, and exceptions from those file operations are caught below.
    /// </summary>
    public Result<Nothing, VersionControlError> UpdateSettings(string workingDirectory)
    {
        try
        {
            var result = gitRepositoryService.SetConfigValue(
                workingDirectory,
                CONFIG_NOTES_REWRITE_REFS,
                CONFIG_NOTES_REWRITE_REFS_VALUE);
            if (result.IsError)
            {
                return result;
            }

            result = gitRepositoryService.SetConfigValue(
                workingDirectory,
                CONFIG_MERGE_CUSTOM_NAME,
                CONFIG_MERGE_CUSTOM_NAME_VALUE);
            if (result.IsError)
            {
                return result;
            }

            // The first call may search the application folder for mx.exe before this value can be
            // written.
            result = gitRepositoryService.SetConfigValue(
                workingDirectory,
                CONFIG_MERGE_CUSTOM_DRIVER,
                string.Format(CONFIG_MERGE_CUSTOM_DRIVER_VALUE, GetMxExePath()));
            if (result.IsError)
            {
                return result;
            }

            result = gitRepositoryService.SetConfigValue(
                workingDirectory,
                CONFIG_MERGE_CUSTOM_MPR_CONTENT_NAME,
                CONFIG_MERGE_CUSTOM_MPR_CONTENT_NAME_VALUE);
            if (result.IsError)
            {
                return result;
            }

            result = gitRepositoryService.SetConfigValue(
                workingDirectory,
                CONFIG_MERGE_CUSTOM_MPR_CONTENT_DRIVER,
                CONFIG_MERGE_CUSTOM_MPR_CONTENT_DRIVER_VALUE);
            if (result.IsError)
            {
                return result;
            }

            CreateOrUpdateGitAttributesFile(workingDirectory);
            // This runs after the new entries are written, so .git/.gitattributes is cleaned while
            // .git/info/attributes keeps the drivers.
            UnsetDotGitAttributesFileSettings(workingDirectory);

            return NewResult.Ok();
        }
        catch (Exception ex)
        {
            return NewResult.Error(new VersionControlError(ex));
        }
    }

    /// <summary>
    /// Undoes UpdateSettings in reverse: attribute entries first, then both driver configs;
    /// notes.rewriteRef is not unset.
    /// </summary>
    private Result<Nothing, VersionControlError> UnsetSettings(string workingDirectory)
    {
        try
        {
            var removeFileResult = UnsetAttributesFile(workingDirectory);
            if (removeFileResult.IsError)
            {
                return NewResult.Error(removeFileResult.ErrorValue);
            }

            UnsetDotGitAttributesFileSettings(workingDirectory);

            var driverUnsetResult =
                UnsetDriverSettings(CONFIG_MERGE_CUSTOM_NAME, CONFIG_MERGE_CUSTOM_DRIVER);
            if (driverUnsetResult.IsError)
            {
                return NewResult.Error(driverUnsetResult.ErrorValue);
            }

            driverUnsetResult = UnsetDriverSettings(
                CONFIG_MERGE_CUSTOM_MPR_CONTENT_NAME,
                CONFIG_MERGE_CUSTOM_MPR_CONTENT_DRIVER);
            if (driverUnsetResult.IsError)
            {
                return NewResult.Error(driverUnsetResult.ErrorValue);
            }

            return NewResult.Ok();
        }
        catch (Exception ex)
        {
            return NewResult.Error(new VersionControlError(ex));
        }

        // The name key is unset before the driver key, and a failure on the name returns early and
        // leaves the driver key set.
        Result<Nothing, VersionControlError> UnsetDriverSettings(
            string driverName,
            string driver)
        {
            var driverNameResult = gitRepositoryService.UnsetConfigValue(
                workingDirectory,
                driverName);
            if (driverNameResult.IsError)
            {
                return NewResult.Error(driverNameResult.ErrorValue);
            }

            var driverResult = gitRepositoryService.UnsetConfigValue(
                workingDirectory,
                driver);
            if (driverResult.IsError)
            {
                return NewResult.Error(driverResult.ErrorValue);
            }

            return NewResult.Ok();
        }
    }

    /// <summary>
    /// core.attributesfile is only checked when cleaning .git/.gitattributes errored or reported a
    /// change; a missing file reports Ok(true), so that case also clears the setting. Any error
    /// from the unset call is ignored.
    /// </summary>
    private void UnsetDotGitAttributesFileSettings(string workingDirectory)
    {
        var removeDotGitFileResult = UnsetDotGitAttributesFile(workingDirectory);
        if (removeDotGitFileResult.IsError || removeDotGitFileResult.IsOk
                                            && removeDotGitFileResult.OkValue)
        {
            var attrFileResult = gitRepositoryService.GetConfigValue<string>(
                workingDirectory,
                CONFIG_CORE_ATTRIBUTES_FILE);
            if (attrFileResult.IsOk
                && attrFileResult.OkValue == CONFIG_CORE_ATTRIBUTES_FILE_VALUE)
            {
                gitRepositoryService.UnsetConfigValue(
                    workingDirectory,
                    CONFIG_CORE_ATTRIBUTES_FILE);
            }
        }
    }

    /// <summary>
    /// A new file gets both entries separated by a line break, with no trailing newline. An
    /// existing file is only appended to, so entries the user already has are kept.
    /// </summary>
    private void CreateOrUpdateGitAttributesFile(string workingDirectory)
    {
        var content = new StringBuilder();
        content.AppendLine(GIT_ATTRIBUTE_FILE_CONTENT_MPR);
        content.Append(GIT_ATTRIBUTE_FILE_CONTENT_MPR_CONTENT);
        var attributesFileContents = content.ToString();
        var contentsBytes = Encoding.UTF8.GetBytes(attributesFileContents);

        var attributesPath = GetAttributesFilePath(workingDirectory);

        if (!fileSystem.FileExists(attributesPath))
        {
            using (var fileStream = fileSystem.OpenNewFileForWriting(attributesPath))
            {
                fileStream.Write(contentsBytes, 0, contentsBytes.Length);
            }
        }
        else
        {
            var currentData = fileSystem.ReadAllText(attributesPath);

            // Appending a line break first keeps an added entry from joining the existing last
            // line when that line has no trailing newline.
            File.AppendAllLines(attributesPath, [Environment.NewLine]);

            // Both checks use the text read before any appends, so each entry is added at most
            // once per call.
            if (!currentData.Contains(GIT_ATTRIBUTE_FILE_CONTENT_MPR))
            {
                File.AppendAllLines(attributesPath, [GIT_ATTRIBUTE_FILE_CONTENT_MPR]);
            }

            if (!currentData.Contains(GIT_ATTRIBUTE_FILE_CONTENT_MPR_CONTENT))
            {
                File.AppendAllLines(attributesPath, [GIT_ATTRIBUTE_FILE_CONTENT_MPR_CONTENT]);
            }
        }
    }

    private static string GetAttributesFilePath(string workingDirectory)
    {
        // .git/info/attributes is the repository-local attributes file, which Git reads without it
        // being committed.
        return Path.Combine(workingDirectory, ".git", "info", "attributes");
    }

    private static string GetDotGitAttributesFilePath(string workingDirectory)
    {
        return Path.Combine(workingDirectory, ".git", ".gitattributes");
    }

    private Result<bool, VersionControlError> UnsetAttributesFile(string workingDirectory)
    {
        var attributesFilePath = GetAttributesFilePath(workingDirectory);
        return UnsetGitAttributesFile(attributesFilePath);
    }

    private Result<bool, VersionControlError> UnsetDotGitAttributesFile(
        string workingDirectory)
    {
        var attributesFilePath = GetDotGitAttributesFilePath(workingDirectory);
        return UnsetGitAttributesFile(attributesFilePath);
    }

    /// <summary>
    /// Returns Ok(true) when the file is missing or is deleted, and Ok(false) when it is rewritten
    /// or left as is. For example, a file whose only entry is "*.mpr merge=studiopro" is deleted;
    /// "*.txt text" followed by that entry is rewritten to "*.txt text" plus the leftover line
    /// break.
    /// </summary>
    private Result<bool, VersionControlError> UnsetGitAttributesFile(string attributesFilePath)
    {
        if (!fileSystem.FileExists(attributesFilePath))
        {
            return NewResult.Ok(true);
        }

        try
        {
            var wasChanged = false;
            var content = new StringBuilder();
            content.AppendLine(GIT_ATTRIBUTE_FILE_CONTENT_MPR);
            content.Append(GIT_ATTRIBUTE_FILE_CONTENT_MPR_CONTENT);
            var attributesFileContents = content.ToString();

            // Trimming lets a file with blank lines or whitespace around the entries still match
            // the exact comparisons below.
            var currentData = fileSystem.ReadAllText(attributesFilePath).Trim();

            // The combined string uses Environment.NewLine between entries, so a file holding both
            // entries matches here only if it uses the same line ending; otherwise it falls
            // through to the rewrite branch.
            if (string.IsNullOrWhiteSpace(currentData) ||
                currentData == attributesFileContents ||
                currentData == GIT_ATTRIBUTE_FILE_CONTENT_MPR ||
                currentData == GIT_ATTRIBUTE_FILE_CONTENT_MPR_CONTENT)
            {
                fileSystem.WithAllowedPath(attributesFilePath, () => fileSystem.DeleteFile(attributesFilePath));
                wasChanged = true;
            }
            else if (currentData.Contains(GIT_ATTRIBUTE_FILE_CONTENT_MPR) ||
                     currentData.Contains(GIT_ATTRIBUTE_FILE_CONTENT_MPR_CONTENT))
            {
                // The file is deleted and written again with the entries removed; Replace removes
                // only the entry text, so the line breaks around it stay. wasChanged stays false
                // on this path.
                fileSystem.WithAllowedPath(attributesFilePath, () => fileSystem.DeleteFile(attributesFilePath));

                using (var fileStream = fileSystem.OpenNewFileForWriting(attributesFilePath))
                {
                    var cleanedData = currentData.Replace(GIT_ATTRIBUTE_FILE_CONTENT_MPR, string.Empty)
                        .Replace(GIT_ATTRIBUTE_FILE_CONTENT_MPR_CONTENT, string.Empty)
                        ;
                    var contentsBytes = Encoding.UTF8.GetBytes(cleanedData);
                    fileStream.Write(contentsBytes, 0, contentsBytes.Length);
                    fileStream.Flush();
                }
            }

            return NewResult.Ok(wasChanged);
        }
        catch (Exception ex)
        {
            return NewResult.Error(new VersionControlError(ex));
        }
    }

    /// <summary>
    /// The check is done twice: once without the lock to skip locking after the first lookup, then
    /// again inside the lock so that only one caller runs the search. The search covers the entry
    /// assembly's folder and all its subfolders, and the first file named mx.exe in any letter case
    /// wins.
    /// </summary>
    private string GetMxExePath()
    {
        if (!string.IsNullOrEmpty(mxExePath))
        {
            return mxExePath;
        }

        lock (syncObject)
        {
            if (string.IsNullOrEmpty(mxExePath))
            {
                var folder = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly()?.Location) ?? string.Empty;
                // ToLowerInvariant makes the name match regardless of letter case, for example
                // MX.EXE or Mx.exe.
                var mxFile = fileSystem.EnumerateFilesInDirectory(folder, "*.exe", SearchOption.AllDirectories)
                    .FirstOrDefault(filePath => Path.GetFileName(filePath)?.ToLowerInvariant().Equals("mx.exe") ?? false);
                mxExePath = GitUtils.FormatFilePathForGitConfig(mxFile);
            }
        }

        return mxExePath;
    }

    private Zenranix.Modeler.Utility.Result<Metadata> GetMetadata(string projectFilePath)
    {
        return metadataRetriever.RetrieveMetadata(projectFilePath);
    }
}
