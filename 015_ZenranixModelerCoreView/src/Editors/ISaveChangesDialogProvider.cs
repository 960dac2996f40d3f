/*
 * Prompts the user to save or discard modified tabbed editors, either one editor or every editor
 * but one. SaveChangesResult lists the three possible choices.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.Editors
{
	internal interface ISaveChangesDialogProvider
	{
		bool SaveOrDiscardModifiedEditor(ITabbedEditor editor);

		bool SaveOrDiscardAllModifiedEditorsExcept(ITabbedEditor editorToSkip);
	}

	internal enum SaveChangesResult
	{
		Save,
		Discard,
		Cancel
	}
}
