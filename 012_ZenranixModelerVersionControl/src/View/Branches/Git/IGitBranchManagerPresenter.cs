/*
 * The contract the Git branch manager form relies on. It exposes the repository address, Sprintr
 * project name and branch lines, checks selections before deleting or switching, and performs
 * create, delete, switch and refresh. A chosen branch appears in BranchCheckout once the close
 * action registered with SetFormCloseAction runs.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using System;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.View.Branches.Git
{
    internal interface IGitBranchManagerPresenter
    {
        Option<(IRemoteRepository repository, IRevLine branch)> BranchCheckout { get; }

        string RepositoryAddress { get; }

        string SprintrProjectName { get; }

        IReadOnlyList<BranchLineInfo> GetBranchLines();

        Result RetrieveBranches();

        string GetBranchLineCaption(IRevLine branch);

        BranchLineInfo CreateBranch();

        void DeleteBranch(BranchLineInfo selectedBranchInfo);

        Result CanDeleteBranch(IList<BranchLineInfo> selectedBranches);

        Result CanSwitchBranch(IList<BranchLineInfo> selectedBranches);

        void SetFormCloseAction(Action action);

        void SwitchBranch(BranchLineInfo selectedBranchInfo);

        IReadOnlyList<VersionControlType> GetAvailableHostingLocations(out VersionControlType currentProjectLocation);
    }
}
