/*
 * Lets the user merge any chosen range of revisions from another development line into the
 * project's current line, and the trunk counts as a source line. It reuses the shared state and
 * checks of ReintegrateBranchForm. Choosing a line writes it to the shared RevMergeForm and runs
 * Init, which loads that line's log and the recorded merge ranges. The start and end selectors
 * each open a dialog built from that log and those ranges, and they write the picked item back to
 * the shared form. Start and end are validated here, and the inherited BeforeCommit still rejects
 * revisions that are already merged.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using SharpSvn;

namespace Zenranix.Modeler.VersionControl.MergeForm {
    internal class AdvancedMergeForm : ReintegrateBranchForm {
        /// <summary>
        /// Full log of the selected line as loaded by Init, handed to the revision dialog. When the
        /// log query fails, it keeps whatever it held before.
        /// </summary>
        private IList<IRevLogItem> logItems;

        public AdvancedMergeForm(RevMergeForm revMergeForm) : base(revMergeForm) {}

        protected override IRevLine Branch {
            set {
                revMergeForm.Branch = value;
                Init();
            }
            get { return revMergeForm.Branch; }
        }

        public override string GetName() {
            return "Advanced merge";
        }

        public override string GetDescription() {
            return "Advanced merge allows merging from the main line to a branch line or from one branch line to another. Use with caution.";
        }

        /// <summary>
        /// Retrieve the log items and merge ranges for the selected line of development
        /// </summary>
        public override void Init() {
            if (Branch == null) {
                return;
            }
            var branchLocation = RevLocation.WithBranch(Branch);
            // Unlike the base Init, this does not preset the start and end revisions, so the user
            // must pick both with the selectors.
            ProgressUtil.Do(SELECT_BRANCH_MESSAGE, delegate {
                try {
                    logItems = ModelerGui.Instance.SvnConnector.GetLog(branchLocation.Url, 0, SvnRevision.Head, null, null, true);
                }
                catch (VersionControlException) {
                    Dialogs.Error(BRANCH_ERROR_MESSAGE);
                    // The line is cleared on the shared form directly rather than through the
                    // Branch property, so Init is not run again. Returning from the delegate also
                    // skips loading merge ranges.
                    revMergeForm.Branch = null;
                    return;
                }
                mergeRanges = ModelerGui.Instance.SvnConnector.GetMergeRanges(revMergeForm.Project.ProjectDir, branchLocation);
            });
        }

        public override void CollectControls(FormSpec form) {
            AddInformation(form);
            var grpMerge = AddMergeBox(form);
            int margin = 0;
            // Offers the shared branch list plus the trunk, minus the line the project is on, so
            // the current line cannot be picked as its own source. For example, on the trunk only
            // branch lines are listed.
            AddLineSelector(grpMerge, "Line to merge from", revMergeForm.Branches.Concat(ObjectUtil.Singleton<IRevLine>(Branches.TrunkRevLine.Instance)).Where(line => RevLocation.Line != line));
            grpMerge.AddLabel("Please select the revisions containing the changes you want to merge. If you want to merge all changes in the branch, you simply select " +
                              "the first and the last revision of the branch. There is no need to select the 'Create branch' revision.", margin).IndentControlMargin();
            grpMerge.AddSelector(
                title: "Start revision".UpperCaseFirst(),
                getSummary: SelectRevision, 
                getForm: null
                )
                .Get(() => StartRevision)
                .Set(v => StartRevision = v)
                .Validate(
                    validation: delegate {
                                               if (StartRevision == null) {
                                                   return new Validation(ValidationType.Error, "Please choose the start revision.");
                                               }
                                               return null;
                    });
            AddEndRevisionSelector(grpMerge);
        }

        protected void AddEndRevisionSelector(GroupBoxSpec grpMerge) {
            grpMerge.AddSelector(
                title: "End revision",
                getSummary: SelectRevision,
                getForm: null
                )
                .Get(() => EndRevision)
                .Set(v => EndRevision = v)
                .Validate(validation: ValidateEndRevision);
        }

        /// <summary>
        /// An end revision is required, and once a start is chosen the end number may not be below
        /// it. For example, start 120 with end 118 fails, while 120 to 120 passes as a one-revision
        /// range.
        /// </summary>
        private Validation ValidateEndRevision() {
            if (EndRevision == null) {
                return new Validation(ValidationType.Error, "Please choose the end of the revision range.");
            }
            if (StartRevision != null && EndRevision.Revision < StartRevision.Revision) {
                return new Validation(ValidationType.Error, "The end revision should be greater than or equal to the start revision.");
            }
            return null;
        }

        /// <summary>
        /// Select a revision from the branch log dialog. 
        /// </summary>
        protected virtual Option<IRevLogItem> SelectRevision(object arg) {
            // Without a line there is no log to show, so the user is told and the default Option
            // value is returned.
            if (Branch == null) {
                Dialogs.Info("Please select a line first.");
                return default(Option<IRevLogItem>);
            }
            return SelectRevisionHelper();
        }

        protected Option<IRevLogItem> SelectRevisionHelper() {
            // Falls back to an empty range collection when merge ranges were never loaded, such as
            // after a failed log query. C# evaluates arguments left to right, so SelectedLogItem
            // is read only after Show returns.
            var dialog = new SelectUnmergedRevisionForm(RevLocation.WithBranch(Branch), logItems, mergeRanges ?? new SvnMergeRangeCollection());
            return Option.Conditionally(dialog.Show(), dialog.SelectedLogItem);
        }
    }
}
