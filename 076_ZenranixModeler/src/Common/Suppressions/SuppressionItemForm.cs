/*
 * Wraps SuppressionFormPart in a dialog spec for adding or editing one suppression rule. ForNew
 * and ForExisting differ only in whether a rule is passed in. The form edits its own ViewModel,
 * while CollectControls and OnOKPressed delegate to the part.
 */
using Zenranix.Modeler.Common.Suppressions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Suppressions
{
    public class SuppressionItemForm : DefaultFormSpec
    {
        private readonly bool isNew;
        private readonly SuppressionFormPart formPart;

        public override string Title => isNew ? "Add Suppression Rule" : "Edit Suppression Rule";

        public SuppressionViewModel ViewModel { get; }

        public static SuppressionItemForm ForNew(IEnumerable<SuppressionViewModel> otherEntries, IProject project, IDialogs dialogs)
        {
            return new SuppressionItemForm(null, otherEntries, project, dialogs);
        }

        public static SuppressionItemForm ForExisting(SuppressionViewModel suppression, IEnumerable<SuppressionViewModel> otherEntries, IProject project, IDialogs dialogs)
        {
            return new SuppressionItemForm(suppression, otherEntries, project, dialogs);
        }

        /// <summary>
        /// A null rule marks the form as new and starts it from an empty view model. An existing
        /// rule is edited through the result of Clone(), which the list form copies back with
        /// UpdateWith after OK.
        /// </summary>
        private SuppressionItemForm([CanBeNull] SuppressionViewModel suppressionViewModel, IEnumerable<SuppressionViewModel> otherEntries, IProject project, IDialogs dialogs)
        {
            isNew = suppressionViewModel == null;
            ViewModel = suppressionViewModel?.Clone() ?? new SuppressionViewModel();
            formPart = new SuppressionFormPart(ViewModel, isNew, project, otherEntries, dialogs);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm) => formPart.CollectControls(grp);

        public override bool OnOKPressed() => formPart.OkPressed();
    }
}
