/*
 * Commits a project either interactively or silently, and pushes a project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevCommitter
    {
        /// <summary>
        /// Defaults to an empty initial message and an Unknown operation source.
        /// </summary>
        CommitResult Commit(IProject project, string initialMessage = "", RevOperationSource source = RevOperationSource.Unknown);
        CommitResult SilentCommit(IProject project, string initialMessage);
        void Push(IProject project);
    }
}
