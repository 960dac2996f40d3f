/*
 * Queries a remote Git repository without a local clone, through LibGit2Sharp's static
 * ListRemoteReferences. Each call builds a fresh credentials provider and proxy options for the
 * URL. Any LibGit2SharpException is turned into a VersionControlError by the shared exception
 * handler instead of escaping.
 */
using System.Collections.Generic;
using System.Linq;
using LibGit2Sharp;
using LibGit2Sharp.Handlers;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git
{
    [Service]
    class GitRemoteConnector : IGitRemoteConnector
    {
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IGitNetworkUtils gitNetworkUtils;
        private readonly IGitExceptionHandler gitExceptionHandler;

        public GitRemoteConnector(IGitAuthenticationManager gitAuthenticationManager,
            IGitNetworkUtils gitNetworkUtils,
            IGitExceptionHandler gitExceptionHandler)
        {
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.gitNetworkUtils = gitNetworkUtils;
            this.gitExceptionHandler = gitExceptionHandler;
        }

        public Result<IEnumerable<Reference>, VersionControlError> ListRemoteReferences(string remoteUrl)
        {
            try
            {
                // The proxy options are null when GitNetworkUtils finds no proxy to use for this
                // URL.
                return NewResult.Ok(Repository.ListRemoteReferences(remoteUrl, gitAuthenticationManager.CreateCredentialsProvider(), gitNetworkUtils.CreateProxyOptions(remoteUrl)));
            }
            catch(LibGit2SharpException ex)
            {
                // The remote URL is passed on so that an authentication failure clears the
                // credentials saved for that remote.
                return NewResult.Error<VersionControlError>(gitExceptionHandler.HandleException(ex, "Failed to get branches from remote repository.", remoteUrl));
            }
        }

        public Result<string, VersionControlError> GetRemoteDefaultBranch(string remoteUrl)
        {
            try
            {
                // The remote's HEAD names its default branch, e.g. refs/heads/main.
                var head = Repository.ListRemoteReferences(remoteUrl, gitAuthenticationManager.CreateCredentialsProvider(), gitNetworkUtils.CreateProxyOptions(remoteUrl))
                    .OfType<SymbolicReference>()
                    .FirstOrDefault(reference => reference.CanonicalName == "HEAD");
                // Reached when the reference list holds no symbolic reference named HEAD; this is
                // returned as an error, not as an empty name.
                if (head == null)
                {
                    return NewResult.Error<VersionControlError>(new VersionControlError("The remote repository names no default branch."));
                }
                // TargetIdentifier is the full reference name the remote's HEAD points to, not a
                // short branch name or a commit id.
                return NewResult.Ok(head.TargetIdentifier);
            }
            catch(LibGit2SharpException ex)
            {
                return NewResult.Error<VersionControlError>(gitExceptionHandler.HandleException(ex, "Failed to get default remote branch from remote repository.", remoteUrl));
            }
        }
    }
}
