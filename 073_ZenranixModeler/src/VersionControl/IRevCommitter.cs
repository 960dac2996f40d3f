/*
 * Public entry point for committing a project: interactive and silent commits returning a
 * CommitResult, adding silent-commit steps to a process, and pushing.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevCommitter
    {
        /// <summary>
        /// Callers may omit the message, which defaults to empty, and the source, which defaults to
        /// System.
        /// </summary>
        CommitResult Commit(IProject project, string initialMessage = "", RevOperationSource source = RevOperationSource.System);

        CommitResult SilentCommit(IProject project, string initialMessage);

        void AddSilentCommitSteps(IProject project, IProcess process, CommitState state);

        void Push(IProject project);
    }

}
