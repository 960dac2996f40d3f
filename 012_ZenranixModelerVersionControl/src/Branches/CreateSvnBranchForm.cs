/*
 * Defines the dialog that collects what is needed to create a Subversion branch line. The user
 * chooses a source (the main line at a chosen revision, another branch line at a chosen revision,
 * or a tagged version) and a name for the new line. CollectControls adds different source controls
 * depending on the current source, and the control setters write into private fields that
 * SourceUri, SourceCommit, SourceDescription and NewBranchName read back for the caller. The new
 * name is suggested automatically from the source until the user edits it, and tags are fetched
 * from the server at most once per form instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.View.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Branches
{
    class CreateSvnBranchForm : DefaultFormSpec
    {
        private readonly IVersionControlManager versionControlManager;
        private readonly IProgressDialog progressDialog;
        private readonly IVersionControlForms versionControlForms;
        private readonly IBranchLineManager branchLineManager;
        private readonly IProjectManager projectManager;
        private readonly IVersionControlErrorManager versionControlErrorManager;
        private readonly IRemoteRepository remoteRepository;
        /// <summary>
        /// Passed unchanged to the revision selection form each time a revision is picked.
        /// </summary>
        private readonly bool isSprintrProject;

        /// <summary>
        /// Existing branch lines of the repository; used for the branch combo box, the read-only
        /// list, name validation and unique name suggestions.
        /// </summary>
        private readonly List<BranchLineInfo> branches;

        /// <summary>
        /// Selects which branch of every switch below is used; starts as Trunk.
        /// </summary>
        private BranchSource source;

        /// <summary>
        /// The three sources offered by the radio buttons; each value selects its own input
        /// controls in CollectControls and its own case in the Source properties.
        /// </summary>
        private enum BranchSource
        {
            [Description("Main line")]
            Trunk,

            [Description("Branch line")]
            Branch,

            [Description("Tagged version")]
            Tag
        }

        private RevTag tag;
        private ICommitInfo trunkCommit;
        private IRevLine branch;
        private ICommitInfo branchCommit;
        private string newBranchName;
        /// <summary>
        /// Becomes true on the first edit of the name box; after that UpdateNewBranchName leaves
        /// newBranchName alone.
        /// </summary>
        private bool userChangedNewBranchName;
        /// <summary>
        /// Null until the Tag source is first shown, then kept, so switching sources back and forth
        /// does not fetch tags again.
        /// </summary>
        private ICollection<RevTag> tags;

        public CreateSvnBranchForm(
            IVersionControlManager versionControlManager,
            IProgressDialog progressDialog,
            IVersionControlForms versionControlForms,
            IBranchLineManager branchLineManager,
            IProjectManager projectManager,
            IVersionControlErrorManager versionControlErrorManager,
            IRemoteRepository remoteRepository,
            List<BranchLineInfo> branches,
            bool isSprintrProject)
        {
            this.versionControlForms = versionControlForms;
            this.branchLineManager = branchLineManager;
            this.projectManager = projectManager;
            this.versionControlErrorManager = versionControlErrorManager;
            this.remoteRepository = remoteRepository;
            this.branches = branches;
            this.versionControlManager = versionControlManager;
            this.progressDialog = progressDialog;
            this.isSprintrProject = isSprintrProject;
            source = BranchSource.Trunk;
            tag = null;
            trunkCommit = null;
            branch = null;
            branchCommit = null;
            newBranchName = "";
            userChangedNewBranchName = false;
            // Seeds the name box with the default name, made unique against existing branches,
            // because the source starts as Trunk and no tag is set.
            UpdateNewBranchName();
        }

        public override string Title => "Create Branch Line";
        public override int Width => 500;
        public override string HelpPageName => "branch-line-manager-dialog";

        public Uri SourceUri
        {
            get
            {
                switch (source)
                {
                    case BranchSource.Tag:
                        return new Uri(remoteRepository.RemoteUri, $"tags/{tag.Version}");

                    case BranchSource.Trunk:
                        return SvnUtil.GetBranchUri(remoteRepository, branchLineManager.GetMainLine(remoteRepository.VersionControlSystem));

                    case BranchSource.Branch:
                        return SvnUtil.GetBranchUri(remoteRepository, branch);

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The tag source carries its own commit, while the trunk and branch sources use the
        /// revision chosen in the selector, which stays null until one is picked.
        /// </summary>
        public ICommitInfo SourceCommit
        {
            get
            {
                switch (source)
                {
                    case BranchSource.Tag:
                        return tag.Commit;

                    case BranchSource.Trunk:
                        return trunkCommit;

                    case BranchSource.Branch:
                        return branchCommit;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Readable text for the chosen source, such as "branch line 'feature-x'" or "tagged
        /// version 2.1.0".
        /// </summary>
        public string SourceDescription
        {
            get
            {
                switch (source)
                {
                    case BranchSource.Tag:
                        return $"tagged version {tag.Version}";

                    case BranchSource.Trunk:
                        return "the main line";

                    case BranchSource.Branch:
                        return $"branch line '{branch.Name}'";

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public IRemoteRepository Repository => remoteRepository;
        /// <summary>
        /// Trimmed here so that validation and the caller both see the name without the surrounding
        /// spaces the text box may hold.
        /// </summary>
        public string NewBranchName => newBranchName.Trim();

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var sourceGb = grp.AddGroupBox("Source");
            // Changing the source also refreshes the suggested name, so picking Tag with a tag
            // already chosen switches the suggestion to the patch form.
            sourceGb.AddRadioButtonsEnum<BranchSource>("Create branch from", false)
                .Get(() => source)
                .Set(v =>
                {
                    source = v;
                    UpdateNewBranchName();
                });

            switch (source)
            {
                case BranchSource.Tag:
                    // Fetched on the first Tag view only; after an error the empty list is kept as
                    // well, so the combo box stays empty for the rest of this form.
                    tags = tags ?? GetTags();
                    sourceGb.AddComboBox("Tagged version", tags, t => t.Version.ToString())
                        .Get(() => tag)
                        .Set(v =>
                        {
                            tag = v;
                            // Choosing a tag updates the suggestion, unless the user has already
                            // typed a name.
                            UpdateNewBranchName();
                        })
                        .Validate(() => tag == null ? Validation.BlockingError("Please select a tagged version.") : null);
                    break;
                // The main-line revision check uses BlockingError, like the other sources.
                case BranchSource.Trunk:
                    // The selector opens the revision form on the main line of the repository's
                    // version control system and stores the commit that comes back.
                    sourceGb.AddSelector<ICommitInfo>(
                            "Revision",
                            _ => SelectCommit(branchLineManager.GetMainLine(remoteRepository.VersionControlSystem)))
                        .Get(() => trunkCommit)
                        .Set(v => trunkCommit = v)
                        .Validate(() =>
                            trunkCommit == null
                                ? Validation.BlockingError("Please select a revision.")
                                : null);
                    break;
                case BranchSource.Branch:
                    sourceGb.AddComboBox("Branch line", branches.ConvertAll(x => x.Branch), b => b.Name)
                        .Get(() => branch)
                        .Set(v =>
                        {
                            branch = v;
                            // The revision is cleared because a commit picked on the previous
                            // branch line does not belong to the new one.
                            branchCommit = null;
                        })
                        .Validate(() => branch == null ? Validation.BlockingError("Please select a branch line.") : null);
                    sourceGb.AddSelector<ICommitInfo>(
                            "Revision",
                            _ => SelectCommit(branch))
                        .Get(() => branchCommit)
                        .Set(v => branchCommit = v)
                        .Editable(branch != null)
                        .Validate(() =>
                            branchCommit == null
                                ? Validation.BlockingError("Please select a revision.")
                                : null);
                    break;
            }

            var targetGb = grp.AddGroupBox("Branch line");
            targetGb.AddTextBox("Branch name", null, true)
                .Get(() => newBranchName)
                .Set(v =>
                {
                    newBranchName = v;
                    userChangedNewBranchName = true;
                })
                .Validate(() => BranchNameUtils.ValidateSvnBranchName(NewBranchName, branches));

            // The read-only list of existing lines is shown only when there are any, one name per
            // line.
            if (branches.Count > 0)
            {
                targetGb.AddMultilineTextBox("Existing branch lines", 5, null, false, true)
                    .Get(() => branches.ConvertAll(b => b.Branch.Name).NewlineSeparated());
            }
        }

        /// <summary>
        /// Runs the tag query under a progress dialog, against the open project's directory or null
        /// when no project is open; an error is shown to the user and turned into an empty list.
        /// </summary>
        private ICollection<RevTag> GetTags()
        {
            var res = progressDialog.Do(
                "Retrieving tagged versions...",
                () => versionControlManager.GetOperation<IGetTagsOperation>(remoteRepository.VersionControlSystem).Execute(
                    new GetTagsRequest(projectManager.Project?.ProjectDir)));

            if (res.IsError(out VersionControlError error))
            {
                versionControlErrorManager.HandleErrorInteractive(error);
                return new List<RevTag>();
            }

            return res.OkValue;
        }

        /// <summary>
        /// With the Tag source and a tag chosen, version 3.4.1 gives the base "3.4-patch";
        /// otherwise the default resource name is the base. Either base goes through
        /// GetUniqueBranchName with the existing branches.
        /// </summary>
        private void UpdateNewBranchName()
        {
            if (userChangedNewBranchName)
                return;

            if (source == BranchSource.Tag && tag != null)
            {
                newBranchName = BranchNameUtils.GetUniqueBranchName(
                    $"{tag.Version.Major}.{tag.Version.Minor}-patch",
                    branches);
            }
            else
            {
                newBranchName = BranchNameUtils.GetUniqueBranchName(
                    View.Properties.Resources.DefaultNewBranchName,
                    branches);
            }
        }

        /// <summary>
        /// Shared by both revision selectors, so the main line and the chosen branch line open the
        /// same revision form.
        /// </summary>
        private SelectorResult<ICommitInfo> SelectCommit(IRevLine branchLine)
        {
            return versionControlForms.ShowSelectRevisionForm(remoteRepository, branchLine, isSprintrProject);
        }
    }
}
