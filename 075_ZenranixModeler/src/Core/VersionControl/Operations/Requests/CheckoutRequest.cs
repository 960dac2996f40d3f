/*
 * Immutable input for checking out a branch from a remote repository into a directory.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class CheckoutRequest
    {
        /// <summary>
        /// The tracker is optional and defaults to null. Code that reads ProgressTracker must
        /// therefore allow null when no progress reporting is wanted.
        /// </summary>
        public CheckoutRequest(IRemoteRepository remoteRepository, IGitBranch branchToCheckout, string checkoutDirectory, IGitProgressTracker tracker = null)
        {
            RemoteRepository = remoteRepository;
            BranchToCheckout = branchToCheckout;
            CheckoutDirectory = checkoutDirectory;
            ProgressTracker = tracker;
        }

        public IRemoteRepository RemoteRepository { get; }
        public IGitBranch BranchToCheckout { get; }
        public string CheckoutDirectory { get; }
        public IGitProgressTracker ProgressTracker { get; }
    }
}
