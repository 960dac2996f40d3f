/*
 * Shows the first page of a merge wizard as three radio buttons, one per follow-up form: port a
 * fix, reintegrate a branch and advanced merge, kept in that order in nextForms. The edit
 * controller wires each button by index to the form at the same position, and checking a button
 * stores that form in selectedNext. Next then initialises selectedNext and swaps it into the host
 * RevMergeForm. When the open project is not on the main line, the first two options are disabled
 * and marked with a hint, and the advanced merge is preselected. A second form lists revisions and
 * greys out those already inside given merge ranges.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.UIFramework;
using SharpSvn;

namespace Zenranix.Modeler.VersionControl.MergeForm
{
    internal class RevMergeWizardForm : FormObject
    {
        /// <summary>
        /// Order matters: entry i pairs with the i-th radio button and label of the wizard control.
        /// </summary>
        private readonly IList<ReintegrateBranchForm> nextForms; 
        private readonly ReintegrateBranchForm reintegrateBranchForm;
        private readonly PortFixForm portFixForm;
        private readonly RevMergeForm revMergeForm;
        private ReintegrateBranchForm selectedNext;
        public const string NEXT_CAPTION = "Next >";
        public const string BACK_CAPTION = "< Back";

        public RevMergeWizardForm(RevMergeForm _revMergeForm)
        {
            revMergeForm = _revMergeForm;
            reintegrateBranchForm = new ReintegrateBranchForm(revMergeForm);
            portFixForm = new PortFixForm(revMergeForm);
            nextForms = ListUtil.New<ReintegrateBranchForm>(portFixForm, reintegrateBranchForm, new AdvancedMergeForm(revMergeForm));
            // Index 0 is the port-fix form and index 2 the advanced merge, so off the main line
            // the default avoids the options that are disabled there.
            selectedNext = nextForms[InTrunk ? 0 : 2];
        }

        public override void CollectControls(FormSpec form)
        {
            GroupBoxSpec box = form.AddGroupBox("Select the type of merge.");
            box.AddLabel("Note: Make sure you are currently in the development line that you want to merge *to*. ");

            // The getter returns null because the chosen option lives in selectedNext, not in the
            // control's value.
            box.AddFormControl<RevMergeWizardControl>("Merge type", new WizardEditController(this)
            ).Get(() => null)
                        .ShowLabel(false);
        }

        private bool InTrunk
        {
            // Only a TrunkRevLine on the open project's revision location counts as the main line.
            get { return revMergeForm.Project.RevLocation.Line is TrunkRevLine; }
        }

        private static string OpenMainLine
        {
            get { return System.Environment.NewLine + "[Open the main line to use this option.]"; }
        }

        public override IEnumerable<FormButtonSpec> GetButtons(PropertiesFormConfig config)
        {
            // The Back button carries no action.
            yield return new ActionButton(BACK_CAPTION, null);
            yield return new ActionButton(NEXT_CAPTION, () =>
                                                            {
                                                                // Init runs before SetContent so the next page is
                                                                // prepared before it is shown.
                                                                selectedNext.Init();
                                                                revMergeForm.SetContent(selectedNext);
                                                            }
            );
            yield return new OkButton(config.OKCaption);
            yield return GetCancelButton(config);
        }

        private class WizardEditController : NormalEditController<RevMergeWizardControl>
        {
            private readonly RevMergeWizardForm revMergeWizardForm;

            public WizardEditController(RevMergeWizardForm revMergeWizardForm) : base(false)
            {
                this.revMergeWizardForm = revMergeWizardForm;
            }

            private RevMergeWizardControl WizardControl
            {
                get { return (RevMergeWizardControl)EditControl; }
            }

            protected override Control CreateEditControl()
            {
                var wizardControl = new RevMergeWizardControl();
                // Off the main line, the reintegrate and port-fix forms are disabled; on it, every
                // option stays enabled.
                List<ReintegrateBranchForm> disabledForms = revMergeWizardForm.InTrunk
                    ? Enumerable.Empty<ReintegrateBranchForm>().ToList()
                    : ListUtil.New<ReintegrateBranchForm>(revMergeWizardForm.reintegrateBranchForm, revMergeWizardForm.portFixForm);
                var buttons = GetButtons(wizardControl);
                var labels = GetLabels(wizardControl);
                // The loop runs over nextForms but indexes the fixed three-element button and
                // label lists, so nextForms must not hold more than three forms.
                for (int i = 0; i < revMergeWizardForm.nextForms.Count; i++)
                {
                    var nextForm = revMergeWizardForm.nextForms[i];
                    var button = buttons[i];
                    var label = labels[i];
                    button.Enabled = !disabledForms.Contains(nextForm);
                    button.Text = nextForm.GetName();
                    // Each lambda captures this iteration's button and form, and only a button
                    // becoming checked updates selectedNext, so the unchecking of the previous
                    // button changes nothing.
                    button.CheckedChanged += (s, e) =>
                                                 {
                                                     if (button.Checked)
                                                         revMergeWizardForm.selectedNext = nextForm;
                                                 };
                    label.Text = nextForm.GetDescription() + (button.Enabled ? "" : OpenMainLine);
                }
                return wizardControl;
            }

            protected override void UpdateEditControl()
            {
                var buttons = GetButtons(WizardControl);
                for (int i = 0; i < revMergeWizardForm.nextForms.Count; i++)
                {
                    var nextForm = revMergeWizardForm.nextForms[i];
                    // Checks only the button whose form is selectedNext, which also shows the
                    // constructor's default choice.
                    buttons[i].Checked = nextForm == revMergeWizardForm.selectedNext;
                }
            }

            private static List<Label> GetLabels(RevMergeWizardControl wizardControl)
            {
                return ListUtil.New<Label>(wizardControl.label1, wizardControl.label2, wizardControl.label3);
            }

            private static List<RadioButton> GetButtons(RevMergeWizardControl wizardControl)
            {
                return ListUtil.New<RadioButton>(wizardControl.radioButton1, wizardControl.radioButton2, wizardControl.radioButton3);
            }
        }
    }

    /// <summary>
    /// Revision picker for a merge that draws already-merged revisions in grey.
    /// </summary>
    internal class SelectUnmergedRevisionForm : BaseSelectRevisionForm
    {
        private readonly SvnMergeRangeCollection mergeRanges;

        public SelectUnmergedRevisionForm(IRevLocation revLocation, IList<IRevLogItem> logItems, SvnMergeRangeCollection mergeRanges) : base(revLocation)
        {
            // logItems is a field of the base form, set here to the caller's list.
            this.logItems = logItems;
            this.mergeRanges = mergeRanges;
        }

        protected override System.Drawing.Color GetForeColor(IRevLogItem item)
        {
            // Revisions that RangesContainRevision finds in mergeRanges are drawn dark grey; the
            // rest keep the base colour.
            if (SvnConnector.RangesContainRevision(item.Revision, mergeRanges))
                return System.Drawing.Color.DarkGray;
            return base.GetForeColor(item);
        }

        public override bool Show()
        {
            // Shows the form modally and returns the dialog's result.
            return FormSpecUtil.ShowDialog(this);
        }
    }
}
