/*
 * Hosts the merge dialog as a wrapper whose inner form can be swapped. It starts on the wizard
 * form, which receives this instance and shares its Branch, StartRevision, EndRevision, branch
 * list and project. SetContent replaces the inner form and raises a value change notification. A
 * back button from other content returns to the wizard. ShowDialog returns true when the dialog is
 * confirmed with the Merge button.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Specs;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.MergeForm;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.VersionControl
{
    public class RevMergeForm : FormObjectWrapper
    {
        private readonly IProject project;
        private readonly List<IRevLine> branches;
        private readonly RevMergeWizardForm wizardForm;

        public RevMergeForm(IProject project, IEnumerable<IRevLine> branches)
        {
            this.project = project;
            // The List constructor copies the given sequence, so later changes to the caller's
            // collection do not reach this form.
            this.branches = new List<IRevLine>(branches);

            // The wizard must exist before ToWizard, because ToWizard passes it to SetContent.
            this.wizardForm = new RevMergeWizardForm(this);

            ToWizard();
        }

        public void ToWizard()
        {
            SetContent(wizardForm);
        }

        public void SetContent(IFormObject content)
        {
            SetInner(content);
            // Listeners are told values changed after the inner form is swapped.
            RaiseControlValuesChanged();
        }

        public FormButtonSpec GetBackButton()
        {
            // Each call returns a new button that goes back to the wizard form.
            return new ActionButton("< Back", ToWizard);
        }

        public IRevLine Branch { get; set; }
        public IRevLogItem StartRevision { get; set; }
        public IRevLogItem EndRevision { get; set; }
        public List<IRevLine> Branches { get { return branches; } }

        public IProject Project
        {
            get
            {
                return this.project;
            }
        }

        [SuppressMessage("Gendarme.Rules.Maintainability", "AvoidComplexMethodsRule", Justification = "it's easier to keep it in this style.")]
        public bool ShowDialog()
        {

            var formConfig = new PropertiesFormConfig
            {
                HelpPageName = "Merge+Dialog",
                OKCaption = "Merge",
            };
            using (var form = new UIFrameworkForm("Merge", this, formConfig) { Width = 480 })
                return form.ShowDialog() == DialogResult.OK;
        }
    }
}
