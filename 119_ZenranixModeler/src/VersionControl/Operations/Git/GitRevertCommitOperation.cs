/*
 * Reverts one commit, given by its hash, in the project repository's working tree and index
 * without committing the result. Execute refuses non-hash revisions, gets the user's signature,
 * looks up the commit and calls Revert with options from CreateRevertOptions. Conflicts come back
 * as an Ok value of CommitRevertResult.Conflicts, not as an error, so callers must check the
 * value. Only a wrong revision type, a signature error or a LibGit2Sharp exception produce errors.
 */
using System;
using System.Linq;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Core.VersionControl.Revision;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    internal class GitRevertCommitOperation :
        IRevertCommitOperation
    {
        private readonly IGitSignatureProvider gitSignatureProvider;
        private readonly IGitExceptionHandler gitExceptionHandler;

        public GitRevertCommitOperation(IGitSignatureProvider gitSignatureProvider, IGitExceptionHandler gitExceptionHandler)
        {
            this.gitSignatureProvider = gitSignatureProvider;
            this.gitExceptionHandler = gitExceptionHandler;
        }

        public Result<CommitRevertResult, VersionControlError> Execute(RevertCommitRequest request)
        {
            try
            {
                // Only a HashRevision carries a Git commit hash, so any other revision type is
                // refused before the repository is opened.
                if (!(request.Revision is HashRevision hashRevision))
                {
                    return NewResult.Error<VersionControlError>(new VersionControlError("Invalid revision type for Git."));
                }
                
                using (var repo = new Repository(request.ProjectDir))
                {
                    var signatureResult = this.gitSignatureProvider.RetrieveCurrentUserSignature(repo);
                    if (signatureResult.IsError(out var error))
                    {
                        return NewResult.Error(error);
                    }

                    var commit = repo.Lookup<Commit>(hashRevision.Hash);

                    var revertOptions = this.CreateRevertOptions(commit);
                    var result = repo.Revert(commit, signatureResult.OkValue, revertOptions);

                    return result.Status == RevertStatus.Conflicts 
                        ? NewResult.Ok(CommitRevertResult.Conflicts) 
                        : NewResult.Ok(CommitRevertResult.Success);
                }
            }
            catch (LibGit2SharpException e)
            {
                var error = this.gitExceptionHandler.HandleException(e, "Failed to Revert Commit.");
                return NewResult.Error(error);
            }
        }

        private RevertOptions CreateRevertOptions(Commit commit)
        {
            var options = new RevertOptions
            {
                CommitOnSuccess = false,
            };
            
            // A merge commit has two parents, and Git needs a mainline to know which side to
            // revert against. Mainline 1 picks the first parent, so the changes the merge brought
            // in are undone. Commits with one parent, or with more than two, leave Mainline unset.
            if (commit.Parents.Count() == 2)
            {
                options.Mainline = 1;
            }

            return options;
        }

        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IRevertCommitOperation), VersionControlSystem.Git);
    }
}
