/*
 * Defines the dialog for an index's attributes, holding the dialog manager, the index and a flag
 * for whether the index is new. The flag only selects the title, and showing the dialog is handed
 * off to the dialog manager's Eto path.
 */
using Zenranix.Modeler.Core.View.LegacyForms;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Index = Zenranix.Modeler.DomainModels.Index;


namespace Zenranix.Modeler.Core.View.DomainModels {
	internal class EditIndexForm : DefaultFormSpec, ILegacyForm {
		private readonly IDialogManager dialogManager;
		private readonly Index index;
		private readonly bool isNew;

		/// <summary>
		/// With isNew true the title is "Add Index Attributes"; with false it is "Edit Index
		/// Attributes".
		/// </summary>
		public override string Title => isNew ? "Add Index Attributes" : "Edit Index Attributes";

		public EditIndexForm(IDialogManager dialogManager, Index index, bool isNew) {
			this.dialogManager = dialogManager;
			this.index = index;
			this.isNew = isNew;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm) {
			grp.AddLabel("TODO: Implement cross-platform version of this dialog.");
		}

		/// <summary>
		/// Hands this spec to the dialog manager and passes its boolean result straight back to the
		/// caller.
		/// </summary>
		public bool ShowDialog() => dialogManager.ShowEtoDialog(this);

	}
}
