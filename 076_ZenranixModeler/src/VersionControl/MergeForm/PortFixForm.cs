/*
 * Narrows the advanced merge to taking fixes from a branch line, offering only the shared branch
 * list as sources and a choice between one revision and a range. The one-or-multiple choice is
 * read when the controls are built. It decides the label text, the start selector's title and
 * whether the end selector is added. Picking a start revision also stores it as the end revision,
 * so a one-revision merge needs no second choice.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using SharpSvn;

namespace Zenranix.Modeler.VersionControl.MergeForm {
    internal class PortFixForm : AdvancedMergeForm {
        public const string MULTIPLE_REVISIONS_LABEL = "Please select the revisions containing the changes you want to merge. If you want to merge all changes in the branch, you simply select " +
                                                       "the first and the last revision of the branch. There is no need to select the 'Create branch' revision.";
        /// <summary>
        /// Defaults to one revision and is bound to the radio buttons below.
        /// </summary>
        private bool singleRevision = true;

        public PortFixForm(RevMergeForm revMergeForm) : base(revMergeForm) {}

        public override string GetDescription() {
            return "Port a fix from a maintenance branch line to the main line.";
        }

        public override string GetName() {
            return "Port fix";
        }

        public override void CollectControls(FormSpec form) {
            AddInformation(form);
            var grpMerge = AddMergeBox(form);
            int margin = 0;

            // Unlike the advanced form, the trunk is not added here and the current line is not
            // filtered out.
            AddLineSelector(grpMerge, BRANCH_TO_MERGE_FROM, revMergeForm.Branches);
            grpMerge.AddRadioButtonsBool("Merge changes from", "One revision", "Multiple revisions", false)
                .Get(() => singleRevision)
                .Set(v => singleRevision = v);
            grpMerge.AddLabel(singleRevision ?
                "Please select the revision containing the changes you want to merge. "
                + "NOTE: A revision contains the changes of one commit. If you want to merge a whole branch back to the trunk, please select 'Multiple revisions'." : MULTIPLE_REVISIONS_LABEL,
                margin).IndentControlMargin();
            
            string startRevisionName = singleRevision ? "revision" : "start revision";
            // Setting the start also sets the end, so in single mode the range is exactly that
            // revision, for example 230 to 230. In multiple mode a later end choice replaces it,
            // but choosing a start again overwrites the end once more.
            grpMerge.AddSelector(
                title: startRevisionName.UpperCaseFirst(),
                getSummary: SelectRevision, 
                getForm: null
                )
                .Get(() => StartRevision)
                .Set(v => { StartRevision = v; EndRevision = v; })
                .Validate(
                    validation: delegate {
                                               if (StartRevision == null) {
                                                   return new Validation(ValidationType.Error, "Please choose the " + startRevisionName + ".");
                                               }
                                               return null;
                                           }
                    );
            // The end selector, with its check that the end is not below the start, appears only
            // in multiple mode.
            if (!singleRevision) {
                AddEndRevisionSelector(grpMerge);
            }
        }

        protected override Option<IRevLogItem> SelectRevision(object arg) {
            if (Branch == null) {
                Dialogs.Info("Please select a branch line first.");
                return default(Option<IRevLogItem>);
            }
            return SelectRevisionHelper();
        }
    }
}
