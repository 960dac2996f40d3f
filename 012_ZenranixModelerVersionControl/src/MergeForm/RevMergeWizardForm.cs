/*
 * First page of a merge wizard, where the user picks one of three follow-up forms: port fix,
 * reintegrate branch or advanced merge. The constructor builds those forms with the same merge
 * parameters and preselects one through GetSelection. The nested edit controller fills the
 * control's radio buttons and labels by index. It enables each choice depending on whether the
 * current checkout is on the main line and whether the hidden reintegration option is given, and
 * it stores the checked choice in selectedNext. Next then initializes that form, records its type
 * and returns it.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Wizards;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Merge;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.View.Properties;

namespace Zenranix.Modeler.VersionControl.MergeForm
{
	internal class RevMergeWizardForm : IHasNextWizardForm
	{
	    /// <summary>
	    /// The order is fixed: index i drives radioButton(i+1) and label(i+1), and GetSelection
	    /// returns 0 for port fix, 1 for reintegrate and 2 for advanced merge.
	    /// </summary>
	    private readonly IList<ReintegrateBranchForm> nextForms;
	    private readonly ReintegrateBranchForm reintegrateBranchForm;
	    private readonly PortFixForm portFixForm;
	    private readonly ILocalCheckoutFactory localCheckoutFactory;
	    private readonly IOptionProvider optionProvider;
	    private readonly IBranchLineManager branchLineManager;
        private readonly SvnMergeParameters mergeParameters;
        /// <summary>
        /// The form that Next returns; GetSelection sets it first, and radio button CheckedChanged
        /// handlers replace it.
        /// </summary>
        private ReintegrateBranchForm selectedNext;

	    public RevMergeWizardForm(
	        ILocalCheckoutFactory localCheckoutFactory,
	        ISvnConnector svnConnector,
	        ISvnExceptionHandler svnExceptionHandler,
	        IOptionProvider optionProvider,
	        IAnalyticsEventManager analyticsEventManager,
	        IBranchLineManager branchLineManager,
            SvnMergeParameters mergeParameters)
	    {
	        // These fields must be assigned before GetSelection runs below, because it reads the
	        // option provider and the branch line manager and opens the checkout from
	        // mergeParameters.
	        this.localCheckoutFactory = localCheckoutFactory;
	        this.optionProvider = optionProvider;
	        this.branchLineManager = branchLineManager;
            this.mergeParameters = mergeParameters;
            reintegrateBranchForm = new ReintegrateBranchForm(localCheckoutFactory, svnConnector, svnExceptionHandler, analyticsEventManager, mergeParameters);
            portFixForm = new PortFixForm(localCheckoutFactory, svnConnector, svnExceptionHandler, analyticsEventManager, mergeParameters);
            var advancedMergeForm = new AdvancedMergeForm(localCheckoutFactory, svnConnector, svnExceptionHandler, analyticsEventManager, mergeParameters);
	        nextForms = new List<ReintegrateBranchForm> { portFixForm, reintegrateBranchForm, advancedMergeForm };

	        selectedNext = nextForms[GetSelection()];
	    }

	    /// <summary>
	    /// Keeps its default value until Next has been called.
	    /// </summary>
	    public RevMergeFormType RevMergeFormType { get; private set; }

	    public string Title => Resources.MergeForm_Title;

	    public void CollectControls(IGroup grp, WizardFormSpec controller)
	    {
	        GroupBoxSpec grp1 = grp.AddGroupBox("Select the type of merge.");

            grp1.AddLabel(@"Note: Make sure you are currently in the development line that you want to merge *to*. ");

	        var editor = grp1.AddFormControl("Merge type", new WizardEditController(this));

	        editor.Get(() => null).ShowLabel(false);
	    }

	    public bool Skip() => false;

	    public IWizardForm Next(bool skip)
	    {
	        // Skipping is rejected, so this page always hands on to a chosen form.
	        Validate.Argument(!skip, nameof(skip), "Cannot skip a Merge wizard form.");
	        // Init runs on every call to Next, not just once, before the form's type is read and
	        // the form is returned.
	        selectedNext.Init();

	        RevMergeFormType = selectedNext.MergeFormType;
	        return selectedNext;
	    }

	    public bool IsNextButtonEnabled() => true;

	    /// <summary>
	    /// Opens the local checkout at the project's file path and takes the second item of the
	    /// result as the current line; each caller opens it again.
	    /// </summary>
	    private IRevLine GetCurrentBranch() => localCheckoutFactory.TryCreate(mergeParameters.Project.FilePath).Value.Item2;

	    /// <summary>
	    /// Appended to the description of any disabled choice.
	    /// </summary>
	    private static string OpenMainLine => Environment.NewLine + "[Open the main line to use this option.]";

	    private class WizardEditController : NormalEditController<RevMergeWizardControl>
	    {
	        private readonly RevMergeWizardForm revMergeWizardForm;

	        public WizardEditController(RevMergeWizardForm revMergeWizardForm) : base(showLabel: false)
	        {
	            this.revMergeWizardForm = revMergeWizardForm;
	        }

	        private RevMergeWizardControl WizardControl { get; set; }

	        protected override System.Windows.Forms.Control CreateEditControl()
	        {
                // On the main line every choice is enabled; elsewhere port fix is off and
                // reintegrate is on only with the option, e.g. off main line without the option
                // only advanced merge stays enabled.
                bool IsRadioButtonEnabled(ReintegrateBranchForm i)
                {
                    var enable = !i.Equals(revMergeWizardForm.portFixForm);

                    if (!revMergeWizardForm.optionProvider.Options.IsOptionSpecified<SvnReintegrationMergeOption>())
                    {
                        enable = enable && !i.Equals(revMergeWizardForm.reintegrateBranchForm);
                    }

                    return revMergeWizardForm.branchLineManager.IsMainLine(revMergeWizardForm.GetCurrentBranch()) || enable;
                }

	            // Kept in a property so UpdateEditControl can reach the same buttons later.
	            var wizardControl = WizardControl = new RevMergeWizardControl();

	            List<System.Windows.Forms.RadioButton> buttons = GetButtons(wizardControl);
	            List<System.Windows.Forms.Label> labels = GetLabels(wizardControl);
	            // Relies on nextForms having at most three entries, the number of button and label
	            // pairs the control offers.
	            for (var iForm = 0; iForm < revMergeWizardForm.nextForms.Count; iForm++)
	            {
	                ReintegrateBranchForm nextForm = revMergeWizardForm.nextForms[iForm];

	                var button = buttons[iForm];
	                var label = labels[iForm];

                    button.Enabled = IsRadioButtonEnabled(nextForm);

                    button.Text = nextForm.GetName();
	                // nextForm and button are declared inside the loop, so each handler captures
	                // its own pair rather than the last one.
	                button.CheckedChanged += (s, e) =>
	                {
	                    if (button.Checked)
	                    {
	                        revMergeWizardForm.selectedNext = nextForm;
	                    }
	                };

	                label.Text = nextForm.GetDescription() + (button.Enabled ? "" : OpenMainLine);
	            }

	            return wizardControl;
	        }

	        /// <summary>
	        /// Checks the button whose form is selectedNext by reference and unchecks the others;
	        /// it needs CreateEditControl to have set WizardControl first.
	        /// </summary>
	        protected override void UpdateEditControl()
	        {
	            List<System.Windows.Forms.RadioButton> buttons = GetButtons(WizardControl);

	            for (var iForm = 0; iForm < revMergeWizardForm.nextForms.Count; iForm++)
	            {
	                ReintegrateBranchForm nextForm = revMergeWizardForm.nextForms[iForm];
                    buttons[iForm].Checked = ReferenceEquals(nextForm, revMergeWizardForm.selectedNext);
	            }
	        }

	        /// <summary>
	        /// Returns the labels in the same top-down order the designer stacks them, matching
	        /// nextForms.
	        /// </summary>
	        private static List<System.Windows.Forms.Label> GetLabels(RevMergeWizardControl wizardControl)
	        {
	            return ListUtil.New(wizardControl.label1, wizardControl.label2, wizardControl.label3);
	        }

	        private static List<System.Windows.Forms.RadioButton> GetButtons(RevMergeWizardControl wizardControl)
	        {
	            return ListUtil.New(wizardControl.radioButton1, wizardControl.radioButton2, wizardControl.radioButton3);
	        }
	    }

	    /// <summary>
	    /// The preselection always matches an enabled button: index 0 on the main line, where all
	    /// are enabled; elsewhere 1 with the option, or 2 without it.
	    /// </summary>
	    int GetSelection()
	    {
	        if (branchLineManager.IsMainLine(GetCurrentBranch()))
	        {
	            return 0;
	        }

	        return optionProvider.Options.IsOptionSpecified<SvnReintegrationMergeOption>() ? 1 : 2;
	    }
	}
}
