/*
 * Shared backup and restore flow for one database format: it derives a backup folder beside the
 * project, prepares it, and hands the copying to InternalBackup and InternalRestore in derived
 * classes. Backup cleans the folder or creates it before each run. Exceptions from the derived
 * steps are logged and reported as false. CanRestore checks the file named by
 * GetBackupFileFullPath and requires its metadata to name this class's format. GetLastBackupDate
 * reads ApplicationBackupName in the folder.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ProjectHandling.Backupers;

/// <summary>
/// Base for format-specific backups. The backup sits beside the project, e.g. C:\p\App.mpr backs up
/// to C:\p\.zenranix-cache\backup\AppBackup.mpr.
/// </summary>
internal abstract class VersionedProjectBackup : IVersionedProjectBackup
{
    protected const string ApplicationBackupName = "AppBackup.mpr";
    protected const string BackupDirectoryName = "backup";
    /// <summary>
    /// Relative to the project file's folder, so all project files in one folder share a single
    /// backup folder.
    /// </summary>
    protected readonly string BackupDirectoryRelativePath = Path.Combine(".zenranix-cache", BackupDirectoryName);
    protected readonly ILogger logger;
    protected readonly IFileSystem fileSystem;
    protected readonly IMetadataRetriever metadataRetriever;

    protected VersionedProjectBackup(IFileSystem fileSystem, ILogManager logManager, IMetadataRetriever metadataRetriever)
    {
        this.fileSystem = fileSystem;
        this.metadataRetriever = metadataRetriever;
        logger = logManager.GetCurrentClassLogger();
    }

    public abstract DatabaseFormat SupportedStorageVersion { get; }

    public bool Backup(string projectFilePath)
    {
        string backupDirPath = GetBackupDirectoryFullPath(projectFilePath);
        if (fileSystem.DirectoryExists(backupDirPath))
        {
            // Folder preparation runs outside the try, so failures here reach the caller instead
            // of returning false.
            fileSystem.CleanDirectory(backupDirPath);
        }
        else
        {
            fileSystem.CreateDirectory(backupDirPath);
        }

        try
        {
            InternalBackup(projectFilePath, backupDirPath);
        }
        catch (Exception ex)
        {
            logger.ErrorException("An error occurred while backing up the project.", ex);

            return false;
        }

        return true;
    }

    public bool Restore(string projectFilePath)
    {
        string backupDirPath = GetBackupDirectoryFullPath(projectFilePath);

        // A missing folder is an ordinary false outcome and is logged only at debug level.
        if (!fileSystem.DirectoryExists(backupDirPath))
        {
            logger.Debug($"Restore failed, backup directory doesn't exists: [{backupDirPath}].");

            return false;
        }

        try
        {
            InternalRestore(projectFilePath, backupDirPath);
        }
        catch (Exception ex)
        {
            logger.ErrorException("An error occurred while restoring a backup of the project.", ex);

            return false;
        }

        return true;
    }

    public Option<DateTime> GetLastBackupDate(string projectFilePath)
    {
        string backupDirPath = GetBackupDirectoryFullPath(projectFilePath);

        string backupFilePath = Path.Combine(backupDirPath, ApplicationBackupName);
        if (!fileSystem.FileExists(backupFilePath))
        {
            logger.Debug($"There is no backup file in the backup directory [{backupDirPath}].");
            return Option.None;
        }

        // The date is the backup file's creation time, read through System.IO instead of
        // fileSystem and given in local time.
        var fileInfo = new FileInfo(backupFilePath);

        return fileInfo.CreationTime;
    }

    public virtual bool CanRestore(string projectFilePath)
    {
        string backupProjectFilePath = GetBackupFileFullPath(projectFilePath);
        // Checks the disk through File.Exists instead of fileSystem; a backup whose metadata
        // cannot be read counts as not restorable.
        if (!File.Exists(backupProjectFilePath))
        {
            return false;
        }

        Option<DatabaseFormat> databaseFormat = GetDatabaseFormat(backupProjectFilePath, metadataRetriever);
        return databaseFormat.HasValue && databaseFormat.Value == SupportedStorageVersion;
    }

    private static Option<DatabaseFormat> GetDatabaseFormat(string backupProjectFilePath,
        IMetadataRetriever metadataRetriever)
    {
        Result<Metadata> metadataResult = metadataRetriever.RetrieveMetadata(backupProjectFilePath);
        if (metadataResult.Failed)
        {
            return Option.None;
        }

        return metadataResult.Value.DatabaseFormat;
    }

    private string GetBackupDirectoryFullPath(string projectFilePath)
    {
        return Path.Combine(Path.GetDirectoryName(projectFilePath), BackupDirectoryRelativePath);
    }

    /// <summary>
    /// Virtual so a format can use another backup file name; CanRestore follows an override, while
    /// GetLastBackupDate always uses ApplicationBackupName.
    /// </summary>
    protected virtual string GetBackupFileFullPath(string projectFilePath)
    {
        return Path.Combine(GetBackupDirectoryFullPath(projectFilePath), ApplicationBackupName);
    }

    /// <summary>
    /// Called only after the folder exists and has been cleaned; any exception is logged by Backup
    /// and turned into false.
    /// </summary>
    protected abstract void InternalBackup(string projectFilePath, string backupDirectoryFullPath);

    protected abstract void InternalRestore(string projectFilePath, string backupDirectoryFullPath);
}
