using System;
using System.IO;
using System.Threading;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// Keeps the source file of a code action in step with the document: moved or renamed with
	/// it, deleted with it, written again when it is restored or duplicated.
	/// </summary>
	public abstract class CodeActionFileResourceHandler<TAction> : IFileResourceHandler, IFileHandlerForContentDuplicator
		where TAction : class, ICodeAction
	{
		private readonly IFileSystem fileSystem;
		private readonly IActionCodeGenerator<TAction> actionCodeGenerator;
		private readonly IVersionedFileSystemUpdater versionedFileSystemUpdater;

		protected CodeActionFileResourceHandler(IFileSystem fileSystem, IActionCodeGenerator<TAction> actionCodeGenerator, IVersionedFileSystemUpdater versionedFileSystemUpdater)
		{
			this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
			this.actionCodeGenerator = actionCodeGenerator ?? throw new ArgumentNullException(nameof(actionCodeGenerator));
			this.versionedFileSystemUpdater = versionedFileSystemUpdater ?? throw new ArgumentNullException(nameof(versionedFileSystemUpdater));
		}

		public bool CanHandle(IStorageUnit unit)
		{
			return unit is TAction;
		}

		/// <summary>
		/// Nothing to do when the action has no file yet or its path does not change.
		/// </summary>
		public bool UpdateFileSystemForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName)
		{
			var action = AsAction(unit);
			var oldPath = action.GetAbsoluteFilePath(oldContainer, oldName);
			var newPath = action.GetAbsoluteFilePath(newContainer, newName);
			if (!fileSystem.FileExists(oldPath) || oldPath == newPath)
				return true;

			fileSystem.CreateDirectory(Path.GetDirectoryName(newPath));
			return versionedFileSystemUpdater.MoveFile(mode, ResourceName(action), oldPath, newPath);
		}

		public void UpdateFileSystemForDelete(IStorageUnit unit)
		{
			var action = AsAction(unit);
			var path = action.GetAbsoluteFilePath();
			if (fileSystem.FileExists(path))
				versionedFileSystemUpdater.DeleteFile(ResourceName(action), path);
		}

		public void UpdateFileSystemForRestore(IStorageUnit unit)
		{
			var action = AsAction(unit);
			actionCodeGenerator.Generate(action.GetProject(), action, CancellationToken.None);
		}

		/// <summary>
		/// The duplicate gets a file of its own, keeping the hand-written code of the original.
		/// </summary>
		public void UpdateFileSystemForDuplicate(IStorageUnit original, IStorageUnit duplicate)
		{
			var originalAction = AsAction(original);
			var duplicateAction = AsAction(duplicate);
			var originalPath = originalAction.GetAbsoluteFilePath();
			if (fileSystem.FileExists(originalPath))
				actionCodeGenerator.GenerateWithContent(duplicateAction.GetProject(), duplicateAction, fileSystem.ReadAllText(originalPath));
			else
				actionCodeGenerator.Generate(duplicateAction.GetProject(), duplicateAction, CancellationToken.None);
		}

		private static TAction AsAction(IStorageUnit unit)
		{
			return unit as TAction ?? throw new InvalidOperationException();
		}

		private static string ResourceName(TAction action)
		{
			return action.DocumentType.Name;
		}
	}
}
