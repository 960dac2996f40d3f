/*
 * Parks and merges a project's working copy. It works either from the project alone or with an
 * explicit remote repository, branch name and collaboration flag.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.Collaboration
{
    public interface IOutdatedWorkingCopyHandlerUI
    {
        void ParkAndMergeWorkingCopy(IProject project);
        void ParkAndMergeWorkingCopy(IProject project, string sprintrProjectId, IRemoteRepository repository, string currentBranchFullName, bool isCollaborationWorkingCopy);
    }
}
