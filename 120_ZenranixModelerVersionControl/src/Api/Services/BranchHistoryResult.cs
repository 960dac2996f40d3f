/*
 * Returns branch history with the last commit SHA read. The commits sequence is stored as passed,
 * not copied.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.VersionControl.Api.Services
{
    public class BranchHistoryResult
    {
        public BranchHistoryResult(string lastCommitShaRetrieved, IEnumerable<ICommitInfo> commits)
        {
            LastCommitShaRetrieved = lastCommitShaRetrieved;
            Commits = commits;
        }

        public string LastCommitShaRetrieved { get; }

        public IEnumerable<ICommitInfo> Commits { get; }
    }
}
