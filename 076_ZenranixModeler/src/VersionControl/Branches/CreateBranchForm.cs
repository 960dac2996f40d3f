/*
 * Collects the settings for creating a new branch line in the project's SVN repository, starting
 * from a tagged version, from the main line at a chosen revision, or from an existing branch line
 * at a chosen revision. The constructor fetches existing branches and tags under a progress
 * display, so the lists and a first proposed name are ready before CollectControls builds the
 * controls. The controls' getters and setters read and write the private fields, and after
 * ShowDialog returns true the caller reads SourceUri, SourceLogItem, SourceDescription,
 * TargetLocation and NewBranchName. Those results depend on source and on the matching selection
 * field having been set. A unique branch name is proposed automatically until the user types their
 * own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl.Branches
{
    internal class CreateBranchForm : FormObject
    {
        private enum BranchSource
        {
            [Description("Tagged version")] Tag,
            [Description("Main line")] Trunk,
            [Description("Branch line")] Branch
        }

        private readonly ISprintrProject sprintrProject;
        private List<IRevLine> branches;
        /// <summary>
        /// Kept sorted by version, highest first, by RetrieveProjectInfo.
        /// </summary>
        private List<RevTag> tags;

        private BranchSource source;
        private RevTag tag;
        private IRevLogItem trunkLogItem;
        private IRevLine branch;
        private IRevLogItem branchLogItem;
        private string newBranchName;
        /// <summary>
        /// Once set by an edit of the name box it is never cleared, so automatic proposals stop for
        /// the rest of the dialog.
        /// </summary>
        private bool userChangedNewBranchName;

        public CreateBranchForm(ISprintrProject sprintrProject)
        {
            this.sprintrProject = sprintrProject;
            branches = new List<IRevLine>();
            tags = new List<RevTag>();
            source = BranchSource.Tag;
            tag = null;
            trunkLogItem = null;
            branch = null;
            branchLogItem = null;
            newBranchName = "";
            userChangedNewBranchName = false;
            RetrieveProjectInfo();
        }

        /// <summary>
        /// Returns true only when the dialog closes with OK; the dialog is disposed either way.
        /// </summary>
        public bool ShowDialog()
        {
            var formConfig  = new PropertiesFormConfig { HelpPageName = "Branch+Manager+Dialog" };
            using(var dialog = new UIFrameworkForm("Create Branch Line", this, formConfig) { Width = 500 })
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Builds the source URL by appending to the project's SvnLocation either "tags/" plus the
        /// tag version, "trunk", or the branch's relative URL. It expects the selection for the
        /// current source to be set.
        /// </summary>
        public Uri SourceUri
        {
            get
            {
                switch(source)
                {
                    case BranchSource.Tag:
                        return new Uri(sprintrProject.SvnLocation + "tags/" + tag.Version);
                    case BranchSource.Trunk:
                        return new Uri(sprintrProject.SvnLocation + "trunk");
                    case BranchSource.Branch:
                        return new Uri(sprintrProject.SvnLocation + branch.RelativeUrl);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// A tag supplies its own log item, while main line and branch line use the revision picked
        /// in the selector.
        /// </summary>
        public IRevLogItem SourceLogItem
        {
            get
            {
                switch(source)
                {
                    case BranchSource.Tag:
                        return tag.LogItem;
                    case BranchSource.Trunk:
                        return trunkLogItem;
                    case BranchSource.Branch:
                        return branchLogItem;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public string SourceDescription
        {
            get
            {
                switch(source)
                {
                    case BranchSource.Tag:
                        return "tagged version " + tag.Version;
                    case BranchSource.Trunk:
                        return "the main line";
                    case BranchSource.Branch:
                        return "branch line '" + branch.BranchName + "'";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Uses the trimmed name, so surrounding spaces typed by the user never reach the branch
        /// location.
        /// </summary>
        public RevLocation TargetLocation
        {
            get { return new RevLocation(new RevSprintrRepository(sprintrProject), new BranchRevLine(NewBranchName)); }
        }

        public string NewBranchName
        {
            // The raw field keeps whatever was typed; validation and callers both see the trimmed
            // value.
            get { return newBranchName.Trim(); }
        }

        public override void CollectControls(FormSpec form)
        {
            var groupSource = GroupUtil.AddGroupBox(form, "Source");
            GroupUtil.AddRadioButtonsEnum<BranchSource>(groupSource, "Create branch from", false)
                .Get(() => source).Set(v => { source = v; UpdateNewBranchName(); });
            // Reads source when the controls are collected, so only the controls for the current
            // source are added.
            switch(source)
            {
                case BranchSource.Tag:
                    GroupUtil.AddComboBox(groupSource, "Tagged version", tags, t => t.Version.ToString())
                        .Get(() => tag).Set(v => { tag = v; UpdateNewBranchName(); })
                        .Validate(() =>
                                  tag != null
                                      ? null
                                      : Validation.BlockingError("Please select a tagged version."));
                    break;
                case BranchSource.Trunk:
                    // Picking a main-line revision does not change the proposed name.
                    GroupUtil.AddSelector(groupSource, "Revision",
                                          o => SelectRevision(new RevLocation(new RevSprintrRepository(sprintrProject),
                                                                              TrunkRevLine.Instance)), null)
                        .Get(() => trunkLogItem).Set(v => { trunkLogItem = v; })
                        .Validate(() =>
                                  (trunkLogItem != null)
                                      ? null
                                      : new Validation(ValidationType.Error, "Please select a revision."));
                    break;
                case BranchSource.Branch:
                    GroupUtil.AddComboBox(groupSource, "Branch line", branches, b => b.BranchName)
                        .Get(() => branch).Set(v => { branch = v; branchLogItem = null; })
                        .Validate(() => branch != null ? null : Validation.BlockingError("Please select a branch line."));
                    GroupUtil.AddSelector(groupSource, "Revision",
                        o => SelectRevision(new RevLocation(new RevSprintrRepository(sprintrProject), branch)), null)
                        .Get(() => branchLogItem).Set(v => { branchLogItem = v; }).Editable(branch != null)
                        .Validate(() =>
                                  branchLogItem != null
                                      ? null
                                      : Validation.BlockingError("Please select a revision."));
                    break;
            }

            var groupBranch = GroupUtil.AddGroupBox(form, "Branch line");
            GroupUtil.AddTextBox(groupBranch, "Branch name")
                .Get(() => newBranchName)
                .Set(v => { newBranchName = v; userChangedNewBranchName = true; })
                .Validate(ValidateBranchName);
            // The list of existing names is shown, read-only, only when at least one branch line
            // exists.
            if(branches.Count > 0)
            {
                GroupUtil.AddMultilineTextBox(groupBranch, "Existing branch lines", 5)
                    .Get(
                        () => EnumerableUtil.NewlineSeparated(branches.ConvertAll(b => b.BranchName)));
            }
        }

        private void RetrieveProjectInfo()
        {
            // Starts from empty lists so that a missing project or a failed fetch leaves empty
            // lists rather than stale or null ones.
            branches = new List<IRevLine>();
            tags = new List<RevTag>();
            // With no project the method returns before UpdateNewBranchName, so the name stays
            // empty and validation asks for one.
            if (sprintrProject == null) return;
            var process = new Process("Retrieve Information", true);
            process.AddStep("Retrieve branch lines", false, info =>
                                                                {
                                                                    info.ReportMessage("Retrieving branch lines...");
                                                                    var result = ModelerGui.Instance.SvnConnector.
                                                                        GetBranches(
                                                                            new RevSprintrRepository(sprintrProject));
                                                                    // When the connector returns no value the step is
                                                                    // marked cancelled and branches stays empty.
                                                                    if (!result.HasValue)
                                                                    {
                                                                        info.Cancelled = true;
                                                                        return;
                                                                    }
                                                                    branches = new List<IRevLine>(result.Value);
                                                                });
            process.AddStep("Retrieve tagged versions", false, info =>
                                                                   {
                                                                       info.ReportMessage(
                                                                           "Retrieving tagged versions...");
                                                                       var result =
                                                                           ModelerGui.Instance.SvnConnector.GetTags(
                                                                               new RevSprintrRepository(sprintrProject));
                                                                       if (!result.HasValue)
                                                                       {
                                                                           info.Cancelled = true;
                                                                           return;
                                                                       }
                                                                       // Sorting highest version first puts the newest tag
                                                                       // at the top of the combo box.
                                                                       tags = new List<RevTag>(
                                                                           result.Value.OrderByDescending(
                                                                               t => t.Version));
                                                                   });
            ProgressUtil.Run(process);
            // Runs after both fetches so the uniqueness check sees the retrieved branches; with
            // source Tag and no tag chosen yet, this proposes a name based on "branch".
            UpdateNewBranchName();
        }

        private void UpdateNewBranchName()
        {
            if(userChangedNewBranchName) return;
            // With a tag chosen, the proposal is the two-field form of the tag version followed by
            // "-patch".
            if(source == BranchSource.Tag && tag != null)
                newBranchName = GetUniqueBranchName(tag.Version.ToString(2) + "-patch");
            else
                newBranchName = GetUniqueBranchName("branch");
        }

        private string GetUniqueBranchName(string proposedBranchName)
        {
            string result = proposedBranchName;
            int counter = 2; // comes out as name, name_2, name_3 etc
            // For example, if "branch" and "branch_2" exist, the loop tries "branch_2", then
            // "branch_3", and returns "branch_3". Names are compared by exact, case-sensitive
            // string equality.
            while(branches.Exists(b => b.BranchName == result))
            {
                result = proposedBranchName + "_" + (counter++);
            }
            return result;
        }

        private Validation ValidateBranchName()
        {
            // The check uses the trimmed name, so a name made only of spaces counts as empty.
            if(NewBranchName == "") return new Validation(ValidationType.Error, "Please enter a branch name.");
            if(!FileSystemUtil.IsValidFileName(NewBranchName))
                return
                    new Validation(ValidationType.Error,
                                   "The branch name includes characters that are not allowed in a file name.");
            // The duplicate check is an exact string match, so a name that differs from an
            // existing one only in letter case passes here.
            if(branches.Exists(b => b.BranchName == NewBranchName))
                return
                    new Validation(ValidationType.Error, "A branch line with that name already exists.");
            return null;
        }

        /// <summary>
        /// Opens the revision picker for the given location; Option.Conditionally receives both the
        /// result of Show and SelectedLogItem, which is read whichever way the picker was closed.
        /// </summary>
        private static Option<IRevLogItem> SelectRevision(RevLocation location)
        {
            var form = new SelectRevisionForm(location, null);
            return Option.Conditionally(form.Show(), form.SelectedLogItem);
        }
    }
}
