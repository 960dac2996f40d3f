/*
 * Subversion form of a branch-creation request. It is addressed by a source URI and a remote
 * repository, not by a local project directory as in the Git form.
 */
using System;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class CreateSvnBranchRequest : ICreateBranchRequest
    {
        /// <summary>
        /// Every argument is stored as given. NewBranchName is the only property name shared with
        /// the Git request, where the commit is called SourceCommit instead of Commit.
        /// </summary>
        public CreateSvnBranchRequest(string branchName, Uri sourceUri, ICommitInfo commit, string sourceDescription, IRemoteRepository remoteRepository)
        {
            NewBranchName = branchName;
            SourceUri = sourceUri;
            Commit = commit;
            SourceDescription = sourceDescription;
            RemoteRepository = remoteRepository;
        }

        public string NewBranchName { get; }
        public Uri SourceUri { get; }
        public ICommitInfo Commit { get; }
        public string SourceDescription { get; }
        public IRemoteRepository RemoteRepository { get; }
    }
}
