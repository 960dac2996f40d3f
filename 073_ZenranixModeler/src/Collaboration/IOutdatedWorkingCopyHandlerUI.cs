/*
 * UI entry for parking and merging a working copy, either from the project alone or with
 * repository, branch and collaboration flag given.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Collaboration
{
    public interface IOutdatedWorkingCopyHandlerUI
    {
        void ParkAndMergeWorkingCopy(IProject project);

        void ParkAndMergeWorkingCopy(IProject project, string sprintrProjectId, IRemoteRepository repository,
            string currentBranchFullName, bool isCollaborationWorkingCopy);
    }
}
