/*
 * Scope guard for a remote that GitRemoteResolver has rewritten. It exposes the rewritten remote,
 * and Dispose asks the resolver to restore the remote's backed-up URLs. It does not dispose the
 * repository it holds.
 */
namespace Zenranix.Modeler.VersionControl.Git
{
    using System;
    using LibGit2Sharp;

    internal sealed class TemporaryRemote : IDisposable
    {
        readonly Repository repository;
        readonly IGitRemoteResolver gitRemoteResolver;

        public TemporaryRemote(Repository repository, Remote remote, IGitRemoteResolver gitRemoteResolver)
        {
            this.Remote = remote;
            this.repository = repository;
            this.gitRemoteResolver = gitRemoteResolver;
        }

        public Remote Remote { get; }

        public void Dispose()
        {
            this.gitRemoteResolver.RemoveIfTemporaryRemote(this.repository, this);
        }
    }
}
