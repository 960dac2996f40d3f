/*
 * Merges the given branch into the current HEAD without committing, so a successful merge leaves
 * its changes in place for the caller to commit.
 */
using LibGit2Sharp;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.TeamServer;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitMergeAction : IGitMergeAction
    {
        public MergeResult Merge(IRepository repo, Branch featureBranch, Signature signature, FastForwardStrategy fastForwardStrategy)
        {
            // The fast-forward strategy comes from the caller. Checkout notifications are limited
            // to conflicting files.
            var mergeOptions = new MergeOptions
            {
                CommitOnSuccess = false,
                FastForwardStrategy = fastForwardStrategy,
                CheckoutNotifyFlags = CheckoutNotifyFlags.Conflict
            };

            return repo.Merge(featureBranch, signature, mergeOptions);
        }
    }
}
