/*
 * Backs the create-branch dialog: holds the new name and source branch, validates the name, lists
 * and refreshes branch lines, and returns a result when a branch is made.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.View.Branches
{
    internal interface ICreateBranchPresenter
    {
        string NewBranchName { get; set; }
        BranchLineInfo SourceBranch { get; set; }
        Option<CreateBranchResult> CreateBranch();
        IReadOnlyList<BranchLineInfo> GetBranchLines();
        void RefreshBranches();
        Validation ValidateBranchName();
    }
}
