using System;
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Backupers;

/// <summary>
/// Implementations are chosen by SupportedStorageVersion, so keep one per DatabaseFormat. The
/// changes file format differs per storage version, so a new DatabaseFormat needs its own
/// implementation before its projects can be backed up or restored.
/// </summary>
[RegisterAll]
public interface IVersionedProjectBackup
{
    /// <summary>
    /// Denote current database version to know which backup archiver to use.
    /// </summary>
    /// <remarks>
    /// This is used by <see cref="ProjectBackupService"/> to retrieve the backup archiver.
    /// </remarks>
    DatabaseFormat SupportedStorageVersion { get; }

    /// <summary>
    /// Backup a project file and its changes files to backup folder.
    /// </summary>
    /// <remarks>
    /// The changes file in project is encrypted. So, file format are version specific, and each project storage version
    /// must implement this to determine the method to backup.<br/>
    /// The backup will be based on SVN revision. The backup file name <b>MUST</b> be SVN revision number. For example:
    /// <c>12345.zip</c>
    /// </remarks>
    /// <param name="projectFilePath">Full path to project file to backup</param>
    /// <returns>True if backup file successfully created. False if otherwise.</returns>
    bool Backup(string projectFilePath);

    /// <summary>
    /// Restore a most recently made project backup to the working directory.
    /// </summary>
    /// <param name="projectFilePath">Full path to project file to restore</param>
    /// <returns>True if backup file successfully restored. False if otherwise.</returns>
    bool Restore(string projectFilePath);

    /// <summary>
    /// Get the project backup date base on the latest available project backup file.
    /// </summary>
    /// <param name="projectFilePath">Full path to project file</param>
    /// <returns>Last backup date. <see cref="DateTime.UtcNow"/> if not backup available.</returns>
    Option<DateTime> GetLastBackupDate(string projectFilePath);

    /// <summary>
    /// Check if project backup can be restored.<br/>
    /// </summary>
    /// <param name="projectFilePath">Full path to project file</param>
    /// <returns>True if a backup is allowed. False if otherwise.</returns>
    bool CanRestore(string projectFilePath);
}
