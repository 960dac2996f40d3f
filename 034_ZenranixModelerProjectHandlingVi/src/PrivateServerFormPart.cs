/*
 * Form part for opening an App from a repository address on a private version control server. The
 * user picks a version control system (only when more than one is supported), types an address and
 * presses Connect. The base class then fetches branches through GetRepository, which builds the
 * remote repository from the address and the chosen system. Changing the system or the address
 * clears the fetched branches, so the branch list never belongs to a different repository. Once a
 * branch is chosen, the disk location part is shown, and it supplies the final OpenAppData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class PrivateServerFormPart : RemoteAppFormPartBase
    {
        private readonly IRemoteRepositoryFactory remoteRepositoryFactory;
        /// <summary>
        /// Filled once in the constructor. The manager also returns a default system, which becomes
        /// the initial selection.
        /// </summary>
        private readonly IReadOnlyList<IVersionControlSystem> supportedPrivateVersionControlSystems;
        private string repositoryAddress;
        /// <summary>
        /// Set only by InitializeWithRepository. It makes the system choice, the address box and
        /// the Connect button read-only.
        /// </summary>
        private bool lockRepositoryChoice;
        private IVersionControlSystem selectedVersionControlSystem;

        public PrivateServerFormPart(IDialogs dialogs, IBranchLineManager branchLineManager, IRemoteRepositoryFactory remoteRepositoryFactory, IVersionControlManager versionControlManager, ILogManager logManager, IDiskLocationFormPart diskLocationFormPart) : base(dialogs, branchLineManager, versionControlManager, diskLocationFormPart)
        {
            this.remoteRepositoryFactory = remoteRepositoryFactory;
            logger = logManager.GetCurrentClassLogger();
            // Starts as an empty string for the text box. ClearForm later sets it to null, which
            // GetRepository treats as having no repository.
            repositoryAddress = string.Empty;
            supportedPrivateVersionControlSystems = versionControlManager.GetSupportedPrivateVersionControlSystems(out var defaultPrivateVersionControlSystem);
            selectedVersionControlSystem = defaultPrivateVersionControlSystem;
        }

        /// <summary>
        /// Presets the system and address from an existing remote repository and locks them,
        /// leaving only branch and disk location to choose.
        /// </summary>
        public void InitializeWithRepository(IRemoteRepository repository)
        {
            selectedVersionControlSystem = repository.VersionControlSystem;
            repositoryAddress = repository.RemoteUri.ToString();
            lockRepositoryChoice = true;
        }

        public void CollectControls(IGroup grp, GroupBoxSpec appGroup)
        {
            if (supportedPrivateVersionControlSystems.Count > 1)
            {
                appGroup.AddRadioButtons("Version Control System", supportedPrivateVersionControlSystems, vcs => vcs.Label, false)
                    .ShowLabel(true)
                    .Get(() => selectedVersionControlSystem)
                    .Set(vcs =>
                    {
                        selectedVersionControlSystem = vcs;
                        // A different system makes branches fetched with the old one meaningless.
                        // ClearForm drops them and also empties the address.
                        ClearForm();
                    })
                    .Editable(!lockRepositoryChoice);
            }

            appGroup.AddTextBoxAndButton(
                    "App repository address", "Connect", Connect, !lockRepositoryChoice)
                .Get(() => repositoryAddress)
                .Set(SetRepositoryAddress)
                .Focused(true)
                .Editable(!lockRepositoryChoice)
                .Validate(ValidateAppRepositoryAddress);

            // When the fetch found an uninitialized App, only an explanation is shown, with no
            // branch or disk controls.
            if (!isAppInitialized)
            {
                appGroup.AddLabel(
                        "The App that you are opening has not been initialized yet. " +
                        "You can open or create a local App and then upload it to the version control server by using the menu item 'Version Control > Upload to Version Control Server'.")
                    .IndentControlMargin();
                return;
            }

            // Until Connect has produced branches there is nothing more to show.
            if (!branches.Any() || !isAppInitialized)
            {
                return;
            }

            appGroup.AddComboBox("Development line", branches, revLine => revLine.Caption)
                .Get(() => selectedBranch)
                .Editable(!LockBranchChoice)
                .Set(SetBranch);

            // Disk location controls appear only after a branch is chosen, because the suggested
            // project name passed to that part includes the branch name.
            if (selectedBranch != null)
            {
                var diskLocationGroup = grp.AddGroupBox("Disk location");
                diskLocationFormPart.CollectControls(diskLocationGroup);
            }
        }

        /// <summary>
        /// Any edit to the address drops the fetched branches, so Connect has to be pressed again
        /// before a branch can be chosen.
        /// </summary>
        private void SetRepositoryAddress(string address)
        {
            repositoryAddress = address;

            ClearBranches();
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: address shape, initialization,
        /// branch list, then branch choice. A null result means valid. For example,
        /// 'server/app.git' fails the first check because it is not an absolute URI.
        /// </summary>
        private Validation ValidateAppRepositoryAddress()
        {
            if (!Uri.IsWellFormedUriString(repositoryAddress, UriKind.Absolute))
            {
                return Validation.BlockingError("Please enter a valid App repository address.");
            }

            if (!isAppInitialized)
            {
                return Validation.BlockingError("The specified App repository is not initialized.");
            }

            if (!branches.Any())
            {
                return Validation.BlockingError("Failed to retrieve branches for the selected Team Server App.");
            }

            if (selectedBranch == null)
            {
                return Validation.BlockingError("Please select a branch for the App.");
            }

            return null;
        }

        internal void ClearForm()
        {
            ClearBranches();
            repositoryAddress = null;
        }

        protected override IRemoteRepository GetRepository()
        {
            try
            {
                // The system's Name is parsed into the VersionControlSystem enum, ignoring case,
                // and falls back to None when no system is selected. A malformed address raises
                // UriFormatException, which becomes null; RetrieveBranches then reports that as a
                // failure.
                return repositoryAddress == null ? null : remoteRepositoryFactory.Create(repositoryAddress,
                    (VersionControlSystem)Enum.Parse(typeof(VersionControlSystem), selectedVersionControlSystem?.Name ?? nameof(VersionControlSystem.None), true));
            }
            catch (UriFormatException)
            {
                return null;
            }
        }

        protected override string GetSuggestedProjectName()
        {
            return GetRepository().RemoteUri.ToString().Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Last().TrimEnd(".git", StringComparison.OrdinalIgnoreCase) + "-" + selectedBranch.Name;
        }

        /// <summary>
        /// The repository is rebuilt from the current address and system, then passed with the
        /// selected branch.
        /// </summary>
        internal OpenAppData GetOpenAppData()
        {
            return diskLocationFormPart.GetOpenAppData(GetRepository(), selectedBranch);
        }
    }
}
