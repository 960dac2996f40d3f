/*
 * Backs up and restores an OakProjectDatabase-format project in two parts: the project file, saved
 * under ApplicationBackupName, and the "mprcontents" directory beside it. Restore repeats backup's
 * two copies with source and target swapped, file first, then directory.
 */
namespace Zenranix.Modeler.ProjectHandling.Backupers;

using System.IO;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility;

[Service]
internal class VersionedProjectBackupV2 : VersionedProjectBackup
{
    public VersionedProjectBackupV2(IFileSystem fileSystem, ILogManager logManager, IMetadataRetriever metadataRetriever) : 
        base(fileSystem, logManager, metadataRetriever)
    {
    }

    public override DatabaseFormat SupportedStorageVersion => DatabaseFormat.OakProjectDatabase;

    protected override void InternalBackup(string projectFilePath, string backupDirectoryFullPath)
    {
        // The folder holding the project file, where "mprcontents" is looked up; for example,
        // /work/app.mpr gives /work, so the directory is /work/mprcontents.
        var projectDirectory = Path.GetDirectoryName(projectFilePath);
            
        fileSystem.CopyFile(projectFilePath, Path.Combine(backupDirectoryFullPath, ApplicationBackupName));

        // The directory keeps its name inside the backup folder, so InternalRestore finds it by
        // the same name.
        fileSystem.CopyDirectory(Path.Combine(projectDirectory, "mprcontents"), Path.Combine(backupDirectoryFullPath, "mprcontents"), null);
    }

    protected override void InternalRestore(string projectFilePath, string backupDirectoryFullPath)
    {
        var projectDirectory = Path.GetDirectoryName(projectFilePath);
            
        fileSystem.CopyFile(Path.Combine(backupDirectoryFullPath, ApplicationBackupName), projectFilePath);

        // Runs after the file copy, so if that copy throws, the project's directory is left
        // unchanged.
        fileSystem.CopyDirectory(Path.Combine(backupDirectoryFullPath, "mprcontents"), Path.Combine(projectDirectory, "mprcontents"), null);
    }
}
