/*
 * Chooses which format-specific IVersionedProjectBackup handles a project and forwards backup,
 * restore and last-backup-date requests to it. Backups choose by the database format read from the
 * project's metadata. Restores and dates choose the single implementation whose CanRestore accepts
 * the path. The Result-returning methods report lookup failures and exceptions as
 * ProjectBackupError, while Backup and Restore turn lookup failures into false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.ProjectHandling.Backupers;

/// <summary>
/// This service is the main backup service class that handles discovering
/// nested backup services in special cases (when project is old or is in
/// old format).
/// </summary>
[Service]
public class ProjectBackupService : IProjectBackupService
{
    private readonly IMetadataRetriever metadataRetriever;
    private readonly IEnumerable<IVersionedProjectBackup> projectBackupers;

    /// <summary>
    /// Formatted with the database format first and the project path second.
    /// </summary>
    private readonly LocalizableString unableToFindServiceForDatabaseFormat =
        "Unable to find a backup service supporting [{0}] for [{1}] project.";

    private readonly LocalizableString unableToFindServiceForProject =
        "Unable to find a backup service supporting restoring for [{0}] project.";

    public ProjectBackupService(IMetadataRetriever metadataRetriever, IEnumerable<IVersionedProjectBackup> projectBackupers)
    {
        this.metadataRetriever = metadataRetriever;
        this.projectBackupers = projectBackupers;
    }

    public bool Backup(string projectFilePath)
    {
        // Short-circuits: when no backuper is found, no backup is attempted.
        return GetBackuper(projectFilePath).IsOk(out var backuper) && backuper.Backup(projectFilePath);
    }

    public bool Restore(string projectFilePath)
    {
        // The restorer is chosen by CanRestore, that is, by what the existing backup holds, not by
        // the current project's format.
        if (FindRestorer(projectFilePath).IsOk(out var backuper))
        {
            if (backuper == null)
            {
                return false;
            }

            return backuper.Restore(projectFilePath);
        }

        return false;
    }

    public Result<bool, ProjectBackupError> BackupProject(string projectFilePath)
    {
        Result<IVersionedProjectBackup, ProjectBackupError> result = GetBackuper(projectFilePath);

        if (result.IsError)
        {
            return NewResult.Error(result.ErrorValue);
        }

        try
        {
            // Exceptions from the chosen backuper become error results instead of escaping to the
            // caller.
            return NewResult.Ok(result.OkValue.Backup(projectFilePath));
        }
        catch (Exception e)
        {
            return NewResult.Error(new ProjectBackupError(e));
        }
    }

    public Result<bool, ProjectBackupError> RestoreProject(string projectFilePath)
    {
        Result<IVersionedProjectBackup, ProjectBackupError> result = FindRestorer(projectFilePath);
        if (result.IsError)
        {
            return NewResult.Error(result.ErrorValue);
        }

        try
        {
            return NewResult.Ok(result.OkValue.Restore(projectFilePath));
        }
        catch (Exception e)
        {
            return NewResult.Error(new ProjectBackupError(e));
        }
    }

    public Option<DateTime> GetLastBackupDate(string projectFilePath)
    {
        Result<IVersionedProjectBackup, ProjectBackupError> result = FindRestorer(projectFilePath);
        if (result.IsError)
        {
            // A failed lookup yields None, the same answer as when no backup file exists.
            return Option.None;
        }

        return result.OkValue.GetLastBackupDate(projectFilePath);
    }

    private Result<IVersionedProjectBackup, ProjectBackupError> GetBackuper(string projectFilePath)
    {
        try
        {
            Result<DatabaseFormat, ProjectBackupError> databaseFormatResult = GetDatabaseFormat(projectFilePath);
            if (databaseFormatResult.IsError)
            {
                return NewResult.Error(databaseFormatResult.ErrorValue);
            }

            DatabaseFormat databaseFormat = databaseFormatResult.OkValue;

            // SingleOrDefault throws when more than one backuper matches, and the catch below
            // turns that into an error result. For example, two implementations for the project's
            // format give an error, none gives the not-found message, and exactly one is returned.
            IVersionedProjectBackup backupService = projectBackupers.SingleOrDefault(p =>
                p.SupportedStorageVersion == databaseFormat);
            if (backupService == null)
            {
                return NewResult.Error(new ProjectBackupError(
                    string.Format(unableToFindServiceForDatabaseFormat, databaseFormat, projectFilePath)));
            }

            return NewResult.Ok(backupService);
        }
        catch (Exception e)
        {
            return NewResult.Error(new ProjectBackupError(e));
        }
    }

    private Result<IVersionedProjectBackup, ProjectBackupError> FindRestorer(string projectFilePath)
    {
        try
        {
            // Every backuper's CanRestore is called; more than one accepting the path also ends as
            // an error through the catch.
            IVersionedProjectBackup backupService = projectBackupers.SingleOrDefault(p => p.CanRestore(projectFilePath));
            if (backupService == null)
            {
                return NewResult.Error(new ProjectBackupError(string.Format(unableToFindServiceForProject, projectFilePath)));
            }

            return NewResult.Ok(backupService);
        }
        catch (Exception e)
        {
            return NewResult.Error(new ProjectBackupError(e));
        }
    }

    private Result<DatabaseFormat, ProjectBackupError> GetDatabaseFormat(string projectFilePath)
    {
        // A failed metadata read becomes an error that wraps its exception, so a project whose
        // metadata cannot be read cannot be backed up.
        Result<Metadata> metadataResult = metadataRetriever.RetrieveMetadata(projectFilePath);
        if (metadataResult.Failed)
        {
            return NewResult.Error(new ProjectBackupError(metadataResult.Exception));
        }

        return NewResult.Ok(metadataResult.Value.DatabaseFormat);
    }
}
