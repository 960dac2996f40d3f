/*
 * Decides on branch deletion: confirms deleting one branch and checks whether a whole selection
 * may be deleted.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl.View
{
    public interface IBranchDeletionApprover
    {
        bool ConfirmBranchDeletion(IRevLine branch);
        Result CanDeleteBranch(IList<BranchLineInfo> selectedBranches);
    }
}
