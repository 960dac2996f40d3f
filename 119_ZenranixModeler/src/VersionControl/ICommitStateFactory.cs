/*
 * Builds a CommitState for a project from a message, optionally adding a branch name and a
 * revision status cache.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl
{
    public interface ICommitStateFactory
    {
        CommitState Create(IProject project, string initialMessage);

        CommitState Create(IProject project, string branchName, string message);

        CommitState Create(IProject project, string branchName, string message, RevStatusCache revStatusCache);
    }
}
