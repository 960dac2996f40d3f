/*
 * Form spec for the add or edit index attributes dialog, shown as an Eto dialog through the dialog
 * manager. The isNew flag only picks the title.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    internal class CrossPlatformEditIndexForm : DefaultFormSpec, Zenranix.Modeler.Core.View.LegacyForms.ILegacyForm
    {
        private readonly IDialogManager dialogManager;
        private readonly Index index;
        private readonly bool isNew;

        public override string Title => this.isNew ? "Add Index Attributes" : "Edit Index Attributes";

        public CrossPlatformEditIndexForm(IDialogManager dialogManager, Index index, bool isNew)
        {
            this.dialogManager = dialogManager;
            this.index = index;
            this.isNew = isNew;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("TODO: Implement cross-platform version of this dialog.");
        }

        public bool ShowDialog()
        {
            // Returns whatever result the dialog manager reports for the shown dialog.
            return dialogManager.ShowEtoDialog(this);
        }
    }
}
