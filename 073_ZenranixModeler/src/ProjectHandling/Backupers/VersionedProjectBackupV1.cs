/*
 * Backs up and restores a project in the ZenranixModeler database format by copying one file
 * between the project's path and the backup folder. The two protected overrides give the base
 * class VersionedProjectBackup its copy steps, and each uses the other's source as its target.
 */
namespace Zenranix.Modeler.ProjectHandling.Backupers;

using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

/// <summary>
/// Handles ZenranixModeler-format projects. The backup holds only the project file, under
/// ApplicationBackupName.
/// </summary>
[Service]
internal class VersionedProjectBackupV1 : VersionedProjectBackup
{
	/// <summary>
	/// Ties this class to the ZenranixModeler format; VersionedProjectBackupV2 declares
	/// OakProjectDatabase instead.
	/// </summary>
	public override DatabaseFormat SupportedStorageVersion => DatabaseFormat.ZenranixModeler;

	public VersionedProjectBackupV1(IFileSystem fileSystem, ILogManager logManager, IMetadataRetriever metadataRetriever) :
		base(fileSystem, logManager, metadataRetriever)
	{
	}

	protected override void InternalBackup(string projectFilePath, string backupDirectoryFullPath)
	{
		// The fixed name ApplicationBackupName is how InternalRestore finds this copy again.
		fileSystem.CopyFile(projectFilePath, Path.Combine(backupDirectoryFullPath, ApplicationBackupName));
	}

	protected override void InternalRestore(string projectFilePath, string backupDirectoryFullPath)
	{
		// Reverses InternalBackup's copy, writing the saved file back to projectFilePath.
		fileSystem.CopyFile(Path.Combine(backupDirectoryFullPath, ApplicationBackupName), projectFilePath);
	}
}
