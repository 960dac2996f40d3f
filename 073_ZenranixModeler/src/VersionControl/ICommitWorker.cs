/*
 * Declares the repository-side commit work: a direct commit, a set of branch-commit operations, a
 * silent commit and a push. Most members take the project together with a shared CommitState.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    internal interface ICommitWorker
    {
        /// <summary>
        /// The result is an Option, so callers must handle the case where no revision is returned.
        /// </summary>
        Option<Revision> CommitToRepository(IProject project, string message, RevisionMetadata metadata);
        bool StartBranchCommit(IProject project, CommitState state);
        bool CheckWorkingCopy(IProject project, CommitState state);
        bool CollaborationUpdate(IProject project, CommitState state, IProgressInfo info);
        void FinishBranchCommit(IProject project, CommitState state);
        void CancelBranchCommit(IProject project, CommitState state);
        bool CommitToRepositorySilent(IProject project, CommitState state);

        /// <summary>
        /// The push mode is chosen by the PushKind argument.
        /// </summary>
        bool PushToRepository(IProject project, PushKind pushKind);
    }
}
