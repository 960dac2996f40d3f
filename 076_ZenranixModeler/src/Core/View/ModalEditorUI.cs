/*
 * Shows modal editors by building a new ModalEditorForm on each call from the document, properties
 * spec and focus info, then showing it as a dialog and returning the dialog manager's result.
 */
namespace Zenranix.Modeler.Core.View
{
    using Zenranix.Modeler.Common;
    using Operations;
    using Undo;
    using UIFramework;
    using Utility;
    using VersionControl;

    [Service]
    internal class ModalEditorUI : IModalEditorUI
    {
        private readonly IDialogManager dialogManager;
        private readonly IConflictStatusBarControlFactory conflictStatusBarControlFactory;

        public ModalEditorUI(IDialogManager dialogManager, IStorageUI storageUI, IConflictStatusBarControlFactory conflictStatusBarControlFactory, IGlobalTransactionManager globalTransactionManager)
        {
            this.dialogManager = dialogManager;
            this.conflictStatusBarControlFactory = conflictStatusBarControlFactory;
        }

        public bool ShowModalEditor(IDocument document, IModalPropertiesSpec propertiesSpec, FocusInfo focusInfo)
        {
            var form = new ModalEditorForm(document, propertiesSpec, focusInfo, this.conflictStatusBarControlFactory);
            // This bool flows back through ModalDocumentViewProvider into the DoConditionally call
            // in DocumentViewManager.EditInModalEditor.
            return this.dialogManager.ShowEtoDialog(form);
        }
    }
}
