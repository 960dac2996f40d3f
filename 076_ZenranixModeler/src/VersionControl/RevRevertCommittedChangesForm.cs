/*
 * Dialog contents for picking the committed revision range to undo, read by RevMerger through
 * StartRevision and EndRevision once the dialog succeeds. Both selectors open a SelectRevisionForm
 * on the project's own location. Validation requires both ends and an end not below the start.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Core.Gui.Temporary;

namespace Zenranix.Modeler.VersionControl
{
    public class RevRevertCommittedChangesForm : FormObject
    {
        private readonly IProject project;

        public RevRevertCommittedChangesForm(IProject project)
        {
            this.project = project;
        }

        public IRevLogItem StartRevision { get; private set; }
        public IRevLogItem EndRevision { get; private set; }

        public override void CollectControls(FormSpec form)
        {
            form.AddGroupBox("Information")
                .AddLabel("With this feature you can revert changes that have already been committed. Those changes are merged 'in reverse' into your working copy. Afterwards, you can inspect and then commit the results." +
                Environment.NewLine + Environment.NewLine +
                "Note: you can not delete revisions that have been committed. What this feature does, is apply the changes in reverse so that it looks like they never happened.");

            var selectRevision = form.AddGroupBox("Revert committed changes");

            selectRevision.AddLabel("Please select the revision(s) containing the changes you want to revert. If you want to revert the changes from one revision, start and end revision should be the same.").IndentControlMargin();
            // Choosing a start also fills an empty end. Picking 42 first gives 42..42, a
            // single-revision revert. An end that is already set is not moved when the start
            // changes later.
            selectRevision.AddSelector("Start revision", SelectRevision)
                .Get(() => StartRevision)
                .Set(v => { StartRevision = v; if (EndRevision == null) EndRevision = v; })
                .Validate(() => StartRevision == null ? new Validation(ValidationType.Error, "Please choose the start revision.") : null);
            selectRevision.AddSelector("End revision", SelectRevision)
                .Get(() => EndRevision)
                .Set(v => EndRevision = v)
                .Validate(ValidateEndRevision);
        }

        /// <summary>
        /// Returns null when valid. With start 42 and end 40 it reports an error; 42 and 42 passes.
        /// </summary>
        private Validation ValidateEndRevision()
        {
            if (EndRevision == null)
                return new Validation(ValidationType.Error, "Please choose the end of the revision range.");
            if(StartRevision != null && EndRevision.Revision < StartRevision.Revision)
                return new Validation(ValidationType.Error, "The end revision should be greater than or equal to the start revision.");
            return null;
        }

        /// <summary>
        /// The selected log item is wrapped as an option, depending on the result of Show.
        /// </summary>
        private Option<IRevLogItem> SelectRevision(object arg)
        {
            var selectRevisionForm = new SelectRevisionForm(project.RevLocation, null);
            return selectRevisionForm.Show().Conditionally(selectRevisionForm.SelectedLogItem);
        }
    }
}
