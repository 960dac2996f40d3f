/*
 * Keeps an ML mapping document's model file on disk in step with duplicating, moving, deleting and
 * restoring the document. CanHandle claims only IMLMappingDocument units, and each update method
 * throws InvalidOperationException for any other unit. Paths come from MLModelFiles. Moves,
 * deletions and restores go through the versioned file system updater, while duplication copies
 * directly through the file system.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.MLKit.MLMappings;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit.Files;

[Service]
public class MLModelFileResourceHandler : IFileResourceHandler, IFileHandlerForContentDuplicator
{
	private const string RESOURCE_NAME = "ML Model";

	private readonly IVersionedFileSystemUpdater versionedFileSystemUpdater;
	private readonly IFileSystem fileSystem;
	private readonly IMLMappingDocumentCleaner cleaner;

	public MLModelFileResourceHandler(
		IVersionedFileSystemUpdater versionedFileSystemUpdater,
		IFileSystem fileSystem,
		IMLMappingDocumentCleaner cleaner
	)
	{
		this.versionedFileSystemUpdater = versionedFileSystemUpdater;
		this.fileSystem = fileSystem;
		this.cleaner = cleaner;
	}

	public void UpdateFileSystemForDuplicate(IStorageUnit original, IStorageUnit duplicate)
	{
		if (original is not IMLMappingDocument srcDocument)
		{
			throw new InvalidOperationException();
		}

		if (duplicate is not IMLMappingDocument destDocument)
		{
			throw new InvalidOperationException();
		}

		// When the source model file is absent, this returns without copying and leaves the
		// duplicate's file name untouched; otherwise destPath is the next free suffixed name in
		// the same folder, e.g. model_2.onnx for model.onnx.
		if (
			!MLModelFiles.MakeUniqueFileName(
				fileSystem,
				srcDocument,
				out string srcPath,
				out string destPath,
				out string destRelativePath
			)
		)
		{
			return;
		}

		fileSystem.CopyFile(srcPath, destPath);
		// The duplicate then points at the copy by file name only.
		destDocument.MlModelFileName = destRelativePath;
	}

	public bool CanHandle(IStorageUnit unit)
	{
		return unit is IMLMappingDocument;
	}

	public bool UpdateFileSystemForMove(
		IStorageUnit unit,
		ActionMode mode,
		IModule oldContainer,
		string oldName,
		IModule newContainer,
		string newName
	)
	{
		if (unit is not IMLMappingDocument srcDocument)
		{
			throw new InvalidOperationException();
		}

		string sourceModelFileAbsolutePath = MLModelFiles.GetAbsoluteFilePath(srcDocument, oldContainer);
		if (!fileSystem.FileExists(sourceModelFileAbsolutePath))
		{
			return true;
		}

		// Old and new paths match when the two module names differ only in case, since the folder
		// uses the lowercased module name; then nothing is moved.
		string moduleFileAbsolute = MLModelFiles.GetAbsoluteFilePath(srcDocument, newContainer);
		if (
			sourceModelFileAbsolutePath == moduleFileAbsolute
		) // new and old are equal; no update required
		{
			return true;
		}

		// The target module folder may not exist yet, so it is created before the move.
		string moduleParent = Directory.GetParent(moduleFileAbsolute)!.ToString();
		fileSystem.CreateDirectory(moduleParent);
		return versionedFileSystemUpdater.MoveFile(
			mode,
			RESOURCE_NAME,
			sourceModelFileAbsolutePath,
			moduleFileAbsolute
		);
	}

	public void UpdateFileSystemForDelete(IStorageUnit unit)
	{
		if (unit is not IMLMappingDocument mappingDocument)
		{
			throw new InvalidOperationException();
		}

		if (
			mappingDocument
				.GetModule()
				.GetDocuments<IMLMappingDocument>(
					ml => ml.MlModelFileName == mappingDocument.MlModelFileName,
					false
				)
				.Count() == 1
		)
		{
			//No document in the same module uses the ML model except the document that will be deleted, so we delete the ML model file as well 
			versionedFileSystemUpdater.DeleteFile(
				RESOURCE_NAME,
				MLModelFiles.GetAbsoluteFilePath(mappingDocument)
			);
		}

		// Runs whether or not the model file was deleted.
		cleaner.DeleteRelatedNonPersistableEntities(mappingDocument);
	}

	public void UpdateFileSystemForRestore(IStorageUnit unit)
	{
		if (unit is not IMLMappingDocument mappingDocument)
		{
			throw new InvalidOperationException();
		}

		string modelFile = MLModelFiles.GetAbsoluteFilePath(mappingDocument);
		// Revert is asked for only when the file is missing; an existing file is left as it is.
		if (!fileSystem.FileExists(modelFile))
		{
			versionedFileSystemUpdater.Revert(modelFile);
		}
	}
}
