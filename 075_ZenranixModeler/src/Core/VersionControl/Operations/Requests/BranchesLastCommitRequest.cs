/*
 * Immutable input that pairs a remote repository with the local branches whose last commits are
 * requested.
 */
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public sealed class BranchesLastCommitRequest
    {
        public BranchesLastCommitRequest(IRemoteRepository repository, IReadOnlyList<ILocalGitBranch> branches)
        {
            Repository = repository;
            // The list is stored by reference, not copied, so any later edits the caller makes to
            // the underlying list show through Branches.
            Branches = branches;
        }

        public IRemoteRepository Repository { get; }
        public IReadOnlyList<ILocalGitBranch> Branches { get; }
    }
}
