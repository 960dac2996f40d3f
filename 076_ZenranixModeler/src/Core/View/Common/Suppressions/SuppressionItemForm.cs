/*
 * Defines the add and edit dialog for a suppression rule on top of DefaultFormSpec, handing
 * control building and OK validation to a SuppressionFormPart. Editing goes through the result of
 * Clone() on the given view model, or through a fresh view model for a new rule, and callers read
 * the outcome back through ViewModel.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    public class SuppressionItemForm : DefaultFormSpec
    {
        /// <summary>
        /// Passing null as the suppression is what marks the form as new.
        /// </summary>
        public static SuppressionItemForm ForNew(IEnumerable<SuppressionViewModel> otherEntries, IProject project, IDialogs dialogs)
        {
            return new SuppressionItemForm(null, otherEntries, project, dialogs);
        }

        public static SuppressionItemForm ForExisting(SuppressionViewModel suppression, IEnumerable<SuppressionViewModel> otherEntries, IProject project, IDialogs dialogs)
        {
            return new SuppressionItemForm(suppression, otherEntries, project, dialogs);
        }

        private readonly bool isNew;
        private readonly SuppressionFormPart formPart;

        public SuppressionViewModel ViewModel { get; }

        public override LocalizableString Title => (LocalizableString)(isNew ? "Add Suppression Rule" : "Edit Suppression Rule");

        private SuppressionItemForm([CanBeNull] SuppressionViewModel suppressionViewModel, IEnumerable<SuppressionViewModel> otherEntries, IProject project, IDialogs dialogs)
        {
            // isNew is assigned before formPart is built because the part receives it to pick the
            // initial warning selector.
            this.isNew = suppressionViewModel == null;
            this.ViewModel = suppressionViewModel?.Clone() ?? new SuppressionViewModel();
            this.formPart = new SuppressionFormPart(this.ViewModel, isNew, project, otherEntries, dialogs);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            this.formPart.CollectControls(grp);
        }
        
        /// <summary>
        /// Returning false keeps the dialog open after the form part has shown its message.
        /// </summary>
        public override bool OnOKPressed()
        {
            return this.formPart.OkPressed();
        }
    }
}
