using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Backupers;

public interface IProjectBackupService
{
    /// <summary>
    ///  Backup a project file and its changes files with the SVN revision number as the new file name.
    /// </summary>
    /// <remarks>
    /// This method is the same as calling ./trunk/tools/scripts/dev/buildbackup with the -revision option.
    /// This method also creates the backup directory if not exists.
    /// </remarks>
    /// <param name="projectFilePath">Full path to project file to backup</param>
    /// <returns>True if backup file successfully created. False if otherwise.</returns>
    bool Backup(string projectFilePath);

    /// <summary>
    /// Unlike Backup, this reports failures as a ProjectBackupError rather than a plain false.
    /// </summary>
    Result<bool, ProjectBackupError> BackupProject(string projectFilePath);
    /// <summary>
    /// Restore has no bool counterpart here, so every failure comes back as a ProjectBackupError.
    /// </summary>
    Result<bool, ProjectBackupError> RestoreProject(string projectFilePath);
    Option<DateTime> GetLastBackupDate(string projectFilePath);
}
