/*
 * Checks whether a remote Git repository already holds any references before a project is placed
 * in it. Execute resolves the remote address and lists its references with temporary-remote
 * credentials. A non-empty remote gives an error for a team server, or the remote's default branch
 * for a normal repository. An empty remote gives the requested branch line. LibGit2Sharp failures
 * from either remote call are turned into a VersionControlError by the exception handler.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Git;
using LibGit2Sharp;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git {

    [Service]
    internal class GitCheckRemoteRepositoryEmptyOperation : ICheckRemoteRepositoryEmptyOperation {
        public Result<CheckRemoteRepositoryEmptyResult, VersionControlError> Execute(CheckRemoteRepositoryEmptyRequest request) {
            try {
                var remoteUri = gitRemoteResolver.ResolveIfTemporaryUri(request.RemoteRepository.RemoteUri.ToString());
                var remoteReferences = Repository.ListRemoteReferences(remoteUri, gitAuthenticationManager.CreateCredentialsProvider(AuthenticationScope.TemporaryRemote)).ToList();
                // Any single reference, whether a branch or a tag, makes the remote count as
                // non-empty.
                if (remoteReferences.Count > 0) {
                    if (request.IsTeamServer)
                        return NewResult.Error(new VersionControlError(Properties.Resources.CheckRemoteRepositoryEmptyError));
                    // Using a normal repository: the remote's default branch is checked out.
                    var defaultBranch = GitBranchFactory.Create(Repository.GetRemoteDefaultBranch(remoteUri, gitAuthenticationManager.CreateCredentialsProvider(AuthenticationScope.TemporaryRemote)).Replace("refs/heads/", ""), isNewProject: true);
                    return NewResult.Ok(new CheckRemoteRepositoryEmptyResult(defaultBranch, isEmpty: false));
                }

                // An empty remote has no branch to follow, so the branch line from the request is
                // returned.
                return NewResult.Ok(new CheckRemoteRepositoryEmptyResult(request.BranchLine, isEmpty: true));
            } catch (LibGit2SharpException ex) {

                // Only LibGit2Sharp exceptions are converted here; any other exception reaches the
                // caller.
                return NewResult.Error(gitExceptionHandler.HandleException(ex, "Failed to check if remote repository is empty.", request.RemoteRepository?.RemoteUri.ToString()));
            }
        }

        public (Type, VersionControlSystem) Signature => 
            (typeof(ICheckRemoteRepositoryEmptyOperation), VersionControlSystem.Git);

        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IGitExceptionHandler gitExceptionHandler;
        private readonly IGitRemoteResolver gitRemoteResolver;

        public GitCheckRemoteRepositoryEmptyOperation(
            IGitAuthenticationManager gitAuthenticationManager,
            IGitExceptionHandler gitExceptionHandler,
            IGitRemoteResolver gitRemoteResolver) {
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.gitExceptionHandler = gitExceptionHandler;
            this.gitRemoteResolver = gitRemoteResolver;
        }

    }
}
