/*
 * Turns a branch picked in the branch manager into an open project. The chosen repository and
 * branch are first matched against the known working copies. A match is opened from its project
 * file. Otherwise the branch is checked out through the checkout UI and the resulting directory is
 * opened. Closing the branch manager without a choice does nothing.
 */
using System;
using System.Linq;

using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProjectHandling.Checkout;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.ProjectHandling.Branches
{
    [Service]
    internal class BranchUIDispatcher : IBranchUIDispatcher
    {
        private readonly IBranchManagerUI branchManagerUI;
        private readonly IKnownProjectsRetriever knownProjectsRetriever;
        private readonly IProjectOpenerUI projectOpenerUI;
        private readonly IProjectCheckouterUI projectCheckouterUI;

        public BranchUIDispatcher(IBranchManagerUI branchManagerUI, IKnownProjectsRetriever knownProjectsRetriever,
            IProjectOpenerUI projectOpenerUI, IProjectCheckouterUI projectCheckouterUI)
        {
            this.branchManagerUI = branchManagerUI;
            this.knownProjectsRetriever = knownProjectsRetriever;
            this.projectOpenerUI = projectOpenerUI;
            this.projectCheckouterUI = projectCheckouterUI;
        }

        public void ShowBranchManager(Option<IProject> project)
        {
            var result = branchManagerUI.OpenBranchManager(project);
            if (!result.HasValue)
            {
                return;
            }

            var (remoteRepository, branch) = result.Value;
            // Only the first working copy that matches both repository and branch is used;
            // FirstOrDefault gives null when none match, which leads to a fresh checkout.
            var existingWorkingCopy = knownProjectsRetriever.GetKnownWorkingCopyInfos()
                .FindAll(c => c.IsInfoOf(remoteRepository, branch)).FirstOrDefault();
            if (existingWorkingCopy != null)
            {
                projectOpenerUI.OpenFileProject(existingWorkingCopy.ProjectFilePath);
                return;
            }

            var checkedOutProjectFileDirectory = projectCheckouterUI.CheckoutBranch(remoteRepository, branch);
            // An empty option comes back when the checkout dialog was cancelled or the checkout
            // failed; an empty path is also skipped, so nothing is opened.
            if (checkedOutProjectFileDirectory.HasValue && !String.IsNullOrEmpty(checkedOutProjectFileDirectory.Value))
            {
                projectOpenerUI.OpenProject(checkedOutProjectFileDirectory.Value);
            }
        }
    }
}
