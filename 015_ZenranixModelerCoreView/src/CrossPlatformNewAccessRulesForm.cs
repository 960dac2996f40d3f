/*
 * A form spec for a new-access-rules dialog that, when shown through the dialog manager as an Eto
 * dialog, displays only a placeholder label instead of any controls for the rules it is given.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.View.LegacyForms;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Core.View
{
    internal class CrossPlatformNewAccessRulesForm : DefaultFormSpec, ILegacyForm
    {
        private readonly IDialogManager dialogManager;
        private readonly IModule module;
        private readonly List<AccessRule> accessRules;
        public override string Title => "New Access Rules";

        public CrossPlatformNewAccessRulesForm(IDialogManager dialogManager, IModule module, List<AccessRule> accessRules)
        {
            this.dialogManager = dialogManager;
            this.module = module;
            this.accessRules = accessRules;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("TODO: Implement cross-platform version of this dialog.");
        }

        /// <summary>
        /// Returns whatever the dialog manager reports for the Eto dialog it shows for this spec.
        /// </summary>
        public bool ShowDialog()
        {
            return dialogManager.ShowEtoDialog(this);
        }
    }
}
