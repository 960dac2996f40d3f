/*
 * Commits everything in a Git working copy and attaches revision metadata to the new commit. The
 * current user's signature is fetched first, every path matching "*" is staged and committed, and
 * the metadata JSON is stored as a Git note on that commit. The commit's SHA is returned as a hash
 * revision.
 */
using System;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    class GitCommitOperation : ICommitOperation
    {
        private readonly IGitSignatureProvider signatureProvider;

        public GitCommitOperation(IGitSignatureProvider signatureProvider)
        {
            this.signatureProvider = signatureProvider;
        }
        public Result<Modeler.Core.VersionControl.Revision, VersionControlError> Execute(CommitRequest request)
        {
            using (var repo = new Repository(request.ProjectDirectory))
            {
                // A signature failure returns before anything is staged, so the index is left
                // untouched.
                var signature = signatureProvider.RetrieveCurrentUserSignature(repo);

                if (signature.IsError(out var error))
                {
                    return NewResult.Error<VersionControlError>(error);
                }

                var finalSignature = signature.OkValue;
                Commands.Stage(repo, "*");

                // The same signature serves as both author and committer.
                var currentCommit = repo.Commit(request.CommitMessage, finalSignature, finalSignature);
                // The note is stored under the "mx_metadata" notes reference, keyed by the new
                // commit's id, so it can be read back from that hash.
                repo.Notes.Add(currentCommit.Id, request.RevisionMetadata.ToJson(), finalSignature, finalSignature, "mx_metadata");

                return NewResult.Ok(Modeler.Core.VersionControl.Revision.Hash(currentCommit.Sha));
            }
        }

        public (Type signatureType, Modeler.Core.VersionControl.VersionControlSystem vcsType) Signature => (typeof(ICommitOperation), Modeler.Core.VersionControl.VersionControlSystem.GIT);
    }
}
