/*
 * Decides whether branch lines may be deleted: CanDeleteBranch checks that a selection can be
 * deleted, and ConfirmBranchDeletion asks the user before a deletion goes ahead. Both refuse the
 * main line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.View.Properties;

namespace Zenranix.Modeler.VersionControl.View
{
    [Service]
    class BranchDeletionApprover : IBranchDeletionApprover
    {
        private readonly IBranchLineManager branchLineManager;
        private readonly IDialogs dialogs;

        public BranchDeletionApprover(IBranchLineManager branchLineManager, IDialogs dialogs)
        {
            this.branchLineManager = branchLineManager;
            this.dialogs = dialogs;
        }

        /// <summary>
        /// The answer options of the warning dialog; Cancel is passed as the default answer.
        /// </summary>
        internal enum DeleteBranchEnum
        {
            Delete,
            Cancel
        }

        public bool ConfirmBranchDeletion(IRevLine branch)
        {
            // The main line is rejected with an exception before any dialog is shown.
            if (branchLineManager.IsMainLine(branch))
                throw new InvalidOperationException("Cannot remove the Main line.");

            var message = string.Format(Resources.BranchManagerFormDeleteBranchWarning, branch.Name);
            return dialogs.AskWarning(message, DeleteBranchEnum.Cancel) == DeleteBranchEnum.Delete;
        }

        public Result CanDeleteBranch(IList<BranchLineInfo> selectedBranches)
        {
            // The count check comes first because Single() in the main-line check needs exactly
            // one selected branch; each failure carries its own tooltip message.
            return Result.Conditional(selectedBranches.Count == 1, Properties.Resources.SelectSingleBranchTooltipMessage)
                // Can't delete main line
                .And(() => Result.Conditional(!branchLineManager.IsMainLine(selectedBranches.Single().Branch), Properties.Resources.SelectNonMainLineTooltipMessage));
        }
    }
}
