/*
 * Wraps a commit together with its sort position for display; EMPTY_COMMIT is a shared placeholder
 * built by the private constructor.
 */
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.View
{
    public class CommitViewModel
    {
        public CommitViewModel(ICommitInfo commit, int sortIndex)
        {
            Commit = commit;
            SortIndex = sortIndex;
        }

        private CommitViewModel()
        {
            // The placeholder uses index -1 and an EmptyCommitInfo, so Commit is never null.
            SortIndex = -1;
            Commit = new EmptyCommitInfo();
        }

        public ICommitInfo Commit { get; }
        public int SortIndex { get; }

        public static readonly CommitViewModel EMPTY_COMMIT = new CommitViewModel();
    }
}
