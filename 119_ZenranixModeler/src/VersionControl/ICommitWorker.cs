/*
 * Carries out the work of committing a project. It offers a plain repository commit that gives an
 * optional revision, and a branch commit split into start, check, collaboration update, finish and
 * cancel steps that each take a CommitState. It also offers a silent commit and a push of a given
 * PushKind.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    public interface ICommitWorker
    {
        /// <summary>
        /// Returns an empty Option when no revision is produced.
        /// </summary>
        Option<Revision> CommitToRepository(IProject project, string message, RevisionMetadata metadata);
        bool StartBranchCommit(IProject project, CommitState state);
        bool CheckWorkingCopy(IProject project, CommitState state);
        bool CollaborationUpdate(IProject project, CommitState state, IProgressInfo info);
        void FinishBranchCommit(IProject project, CommitState state);
        void CancelBranchCommit(IProject project, CommitState state);
        bool CommitToRepositorySilent(IProject project, CommitState state);
        /// <summary>
        /// The push result is Nothing on success, otherwise a VersionControlError.
        /// </summary>
        Result<Nothing, VersionControlError> PushToRepository(IProject project, PushKind pushKind);
    }
}
