/*
 * Disk-location step for downloads. When a branch is selected it creates a project-directory
 * sub-part seeded with the suggested project name, and uses it for the controls, the pre-commit
 * check and the target directory of the checkout it returns. Clearing the branch drops the
 * sub-part, so the other calls expect SetSelectedBranch to have run first.
 */
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.ProjectHandling.View.Openers
{
    internal class DownloadNewAppFormPart : IDiskLocationFormPart
    {
        private readonly IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory;
        private ProjectDirectoryFormPart projectDirFormPart;

        public DownloadNewAppFormPart(IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory)
        {
            this.projectDirectoryFormPartFactory = projectDirectoryFormPartFactory;
        }

        public void CollectControls(IGroup grp)
        {
            projectDirFormPart.CollectControls(grp);
        }

        public void SetSelectedBranch(IRemoteRepository repository, IRevLine selectedBranch, string suggestedProjectName)
        {
            // A new sub-part is made on each branch selection, so a directory entered for the
            // previous branch is discarded; the repository and branch arguments are not used here.
            projectDirFormPart = projectDirectoryFormPartFactory.Create(suggestedProjectName);
        }

        public void ClearSelectedBranch()
        {
            projectDirFormPart = null;
        }

        public bool BeforeCommit(IRemoteRepository repository, IRevLine selectedBranch)
        {
            return projectDirFormPart.BeforeCommit();
        }

        public OpenAppData GetOpenAppData(IRemoteRepository repository, IRevLine selectedBranch, ISprintrProject selectedSprintrProject)
        {
            // The repository, branch and Sprintr project pass straight through; only the target
            // directory comes from this part.
            return new OpenAppData.Checkout(selectedSprintrProject, repository, selectedBranch, projectDirFormPart.ProjectDirectory);
        }
    }
}
