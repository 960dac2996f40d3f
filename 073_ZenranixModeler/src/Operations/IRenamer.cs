using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations;

/// <summary>
/// Rename takes the change and its undo as callbacks. undoRename and updateFileSystem default to
/// null and may be left out.
/// </summary>
public interface IRenamer
{
	/// <param name="confirm">If the name-capture must be confirmed before the rename is executed</param>
	bool Rename(IProject project, ActionMode mode, IStorageObject obj,
		NameConfig nameConfig, string oldName, string newName, IEnumerable<string> existingNames,
		Action doRename, Action undoRename = null, Func<bool> updateFileSystem = null, bool confirm = true, bool raiseStructureChanged = true);
	
	// returns true when there are no name captures or if the user confirms the name captures:
	bool CheckNameCapture(IProject project, Identifier newIdentifier);

	// checks for name captures, and asks the user if he is really sure to create those name captures.
	// returns true when there are no name capturing OR if the user confirms the name-capture.
	bool CheckNameCaptureConfirm(IProject project, Identifier newIdentifier);

	/// <summary>
	/// Unlike Rename, this takes no undo callback. Saving and raising structure changes happen by
	/// default; pass false to skip them.
	/// </summary>
	void RenameWithoutUndo(IProject project, IList<IdentifierRename> renames, Action renameCode,
		IProgressInfo info = null, bool save = true,
		bool raiseStructureChanged = true);
}
