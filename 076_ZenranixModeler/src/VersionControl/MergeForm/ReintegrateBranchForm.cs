/*
 * Builds the wizard page that merges a whole feature branch into the main line, and serves as the
 * base for the other merge pages. The branch and the start and end revisions live on the shared
 * RevMergeForm, and the properties here only forward to it. Picking a branch clears both
 * revisions, stores the branch and runs Init. Init loads the recorded merge ranges, then presets
 * the start and end from the branch's log. Before commit, every revision number in the chosen
 * range is checked against those ranges, and any revision already merged stops the merge.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using SharpSvn;

namespace Zenranix.Modeler.VersionControl.MergeForm {
    internal class ReintegrateBranchForm : FormObject {
        protected readonly RevMergeForm revMergeForm;

        /// <summary>
        /// Merge ranges already recorded for the project directory. Init loads them, and
        /// BeforeCommit and the subclasses' revision dialog read them.
        /// </summary>
        protected SvnMergeRangeCollection mergeRanges;

        protected const string BRANCH_ERROR_MESSAGE = "Error retrieving information from the selected branch.";
        protected const string SELECT_BRANCH_MESSAGE = "Retrieving branch information...";

        public ReintegrateBranchForm(RevMergeForm revMergeForm) {
            this.revMergeForm = revMergeForm;
        }

        protected IRevLocation RevLocation {
            get { return revMergeForm.Project.RevLocation; }
        }

        public virtual void Init() {
            if (Branch == null) {
                return;
            }
            var branchLocation = RevLocation.WithBranch(Branch);
            // The start is set first. If its log query fails, the || short-circuits, the end query
            // is skipped and the branch is cleared on the shared form.
            ProgressUtil.Do(SELECT_BRANCH_MESSAGE, () => mergeRanges = ModelerGui.Instance.SvnConnector.GetMergeRanges(revMergeForm.Project.ProjectDir, branchLocation)); 
            if (!SetStartRevision(branchLocation) || !SetEndRevision(branchLocation)) {
                revMergeForm.Branch = null;
            }
        }
        
        protected virtual IRevLine Branch {
            set {
                revMergeForm.Branch = value;
                // Init is virtual, so a subclass's override is what runs here.
                Init();
            }
            get { return revMergeForm.Branch; }
        }

        private bool SetEndRevision(IRevLocation branchLocation) {
            try {
                var logItems = ModelerGui.Instance.SvnConnector.GetLog(branchLocation.Url, 1, SvnRevision.Head, null, null, true);
                // The end is the first log entry returned, while the start below is the last entry
                // of a separate query. Failures are reported through HandleVersionControlException
                // and turned into false for Init.
                EndRevision = logItems.First();
                return true;
            }
            catch (VersionControlException ex) {
                SvnConnector.HandleVersionControlException(ex, BRANCH_ERROR_MESSAGE);
                return false;
            }
        }

        private bool SetStartRevision(IRevLocation branchLocation) {
            try {
                var logItems = ModelerGui.Instance.SvnConnector.GetLog(branchLocation.Url, 0, SvnRevision.Head, null, null, true);
                StartRevision = logItems.Last();
                return true;
            }
            catch (VersionControlException ex) {
                SvnConnector.HandleVersionControlException(ex, BRANCH_ERROR_MESSAGE);
                return false;
            }
        }

        protected IRevLogItem StartRevision {
            get { return revMergeForm.StartRevision; }
            set { revMergeForm.StartRevision = value; }
        }

        protected IRevLogItem EndRevision {
            get { return revMergeForm.EndRevision; }
            set { revMergeForm.EndRevision = value; }
        }

        protected const string BRANCH_TO_MERGE_FROM = "Branch line";

        protected void AddLineSelector(GroupBoxSpec grpMerge, string lineToMergeFrom, IEnumerable<IRevLine> allowedValues) {
            grpMerge.AddComboBox(lineToMergeFrom, allowedValues, b => b.ShortCaption)
                .Get(() => Branch)
                .Set(
                    delegate(IRevLine v) {
                        // Reset the start and end revision, so that we cannot accidently select two lines with the same start and end revision
                        StartRevision = EndRevision = null;
                        // This runs after the reset, so the revisions that Init presets for the
                        // new line are the ones that remain. Resetting afterwards would wipe them.
                        Branch = v;
                    })
                .Validate(
                    validation: delegate {
                        if (Branch == null) {
                            return new Validation(ValidationType.Error, "Please select a development line to merge from.");
                        }
                        return null;
                    }
                );
        }

        public override void CollectControls(FormSpec form) {
            AddInformation(form);
            var grpMerge = AddMergeBox(form);
            AddLineSelector(grpMerge, BRANCH_TO_MERGE_FROM, revMergeForm.Branches);
        }

        protected static GroupBoxSpec AddMergeBox(FormSpec form) {
            return form.AddGroupBox("Merge");
        }

        protected void AddInformation(FormSpec form) {
            form.AddGroupBox("Information").AddLabel(GetDescription());
        }

        public virtual string GetDescription() {
            return "Merge a complete feature branch into the main line.";
        }

        public virtual string GetName() {
            return "Merge feature branch";
        }

        public override IEnumerable<FormButtonSpec> GetButtons(PropertiesFormConfig config) {
            // Back and Next come before the buttons supplied by FormObject.
            return ListUtil.New<FormButtonSpec>(revMergeForm.GetBackButton(), new ActionButton("Next >")).Concat(base.GetButtons(config));
        }

        public override bool BeforeCommit() {
            // Checks each number from start to end inclusive. For example, 100 to 103 tests 100,
            // 101, 102 and 103, and a single one found in mergeRanges makes the whole check fail.
            var ok = RevisionsBetween(StartRevision.Revision, EndRevision.Revision).All(revision => !SvnConnector.RangesContainRevision(revision, mergeRanges));
            if (!ok) {
                Dialogs.Error("Cannot perform the specified merge, because some selected revisions have already been merged.");
            }
            return ok;
        }

        private static IEnumerable<long> RevisionsBetween(long start, long end) {
            // Lazy and inclusive at both ends, and it yields nothing when end is below start.
            for (long l = start; l <= end; l++) {
                yield return l;
            }
        }
    }
}
