/*
 * Defines the "New Access Rules" dialog for a module and a list of access rules supplied by the
 * caller. To show it, the form hands itself to the dialog manager's Eto dialog path.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.View.LegacyForms;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;


namespace Zenranix.Modeler.Core.View.DomainModels {
	internal class NewAccessRulesForm : DefaultFormSpec, ILegacyForm {
		private readonly IDialogManager dialogManager;
		private readonly IModule module;
		private readonly List<AccessRule> accessRules;

		public override string Title => "New Access Rules";

		/// <summary>
		/// The list is stored by reference, so this form and the caller share one List instance.
		/// </summary>
		public NewAccessRulesForm(IDialogManager dialogManager, IModule module, List<AccessRule> accessRules) {
			this.dialogManager = dialogManager;
			this.module = module;
			this.accessRules = accessRules;
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm) {
			grp.AddLabel("TODO: Implement cross-platform version of this dialog.");
		}

		/// <summary>
		/// The boolean result comes straight from the dialog manager's ShowEtoDialog call.
		/// </summary>
		public bool ShowDialog() => dialogManager.ShowEtoDialog(this);
	}
}
