/*
 * Closes an editor tab by letting the injected save-changes provider ask about unsaved work;
 * closing is always allowed to start, and the provider's answer decides whether it goes ahead.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.Editors
{
    class DefaultEditorTabClosingBehavior : IEditorTabClosingBehavior
    {
        private readonly ISaveChangesDialogProvider saveChangesDialogProvider;

        public DefaultEditorTabClosingBehavior(ISaveChangesDialogProvider saveChangesDialogProvider)
        {
            this.saveChangesDialogProvider = saveChangesDialogProvider;
        }

        public bool CanExecute(ITabbedEditor editor)
        {
            return true;
        }

        public bool Execute(ITabbedEditor editor)
        {
            return saveChangesDialogProvider.SaveOrDiscardModifiedEditor(editor);
        }
    }
}
