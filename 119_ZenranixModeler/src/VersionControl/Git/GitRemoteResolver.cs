/*
 * Handles Git remotes whose URLs use the zenranix-git scheme, which name a project rather than a
 * server. Such a URL yields a project id from its path, and the repository service turns that id
 * into a real Git URL. AddIfTemporaryRemote copies the remote's URLs into a backup remote,
 * rewrites the remote to the resolved URLs and wraps it in a TemporaryRemote. Disposing that
 * wrapper calls RemoveIfTemporaryRemote, which copies the backed-up URLs back and deletes the
 * backup, so the rewrite and restore bracket one operation.
 */
namespace Zenranix.Modeler.VersionControl.Git
{
    using System;
    using System.Linq;
    using LibGit2Sharp;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.VersionControl.TeamServer;

    [Service]
    internal class GitRemoteResolver : IGitRemoteResolver
    {
        const string TEMPORARY_URI_SCHEME = "zenranix-git";
        const string BACKUP_REMOTE_NAME = "zenranix-backup";

        readonly ITeamServerRepositoryService repositoryService;

        public GitRemoteResolver(ITeamServerRepositoryService repositoryService)
        {
            this.repositoryService = repositoryService;
        }

        public string GetProjectIdFromUrl(string remoteUri)
        {
            // Callers must check the scheme first, because any other URL fails this precondition.
            Validate.Precondition(GitRemoteResolver.IsGitTemporaryUri(remoteUri), "Not a zenranix-git URL.");

            Uri uri = new Uri(remoteUri);
            // Only the path counts: a path of "/abc/" gives the id "abc".
            return uri.LocalPath.Trim('/');
        }

        string ResolveUri(string remoteUri)
        {
            var projectId = GetProjectIdFromUrl(remoteUri);
            return repositoryService.GetTemporaryGitUrl(projectId);
        }

        static bool IsGitTemporaryUri(string remoteUri)
        {
            Uri uri;
            return Uri.TryCreate(remoteUri, UriKind.Absolute, out uri) &&
                   uri.Scheme == TEMPORARY_URI_SCHEME;
        }

        public bool IsGitTemporaryRemote(Remote remote)
        {
            // A remote counts as temporary if either its fetch URL or its push URL uses the
            // scheme.
            return GitRemoteResolver.IsGitTemporaryUri(remote.Url) ||
                   GitRemoteResolver.IsGitTemporaryUri(remote.PushUrl);
        }

        public void InitializeTeamServerRemote(Repository repo, Remote remote, string remoteUrl)
        {
            // Other URLs leave the remote untouched. A temporary URL becomes both the fetch URL
            // and the push URL.
            if (IsGitTemporaryUri(remoteUrl))
            {
                repo.Network.Remotes.Update(remote.Name,
                    r =>
                    {
                        r.PushUrl = remoteUrl;
                    },
                    x =>
                    {
                        x.Url = remoteUrl;
                    });
            }
        }

        public string ResolveIfTemporaryUri(string remoteUri)
        {
            if (!IsGitTemporaryUri(remoteUri))
            {
                return remoteUri;
            }

            return this.ResolveUri(remoteUri);
        }

        Remote ResolveRemote(Repository repository, Remote remote)
        {
            if (!IsGitTemporaryRemote(remote))
            {
                return remote;
            }

            // The backup is created only when it is absent, so an existing backup keeps the URLs
            // it already holds.
            if (repository.Network.Remotes.All(x => x.Name != BACKUP_REMOTE_NAME))
            {
                repository.Network.Remotes.Add(BACKUP_REMOTE_NAME, remote.Url);
                repository.Network.Remotes.Update(BACKUP_REMOTE_NAME, x => x.PushUrl = remote.PushUrl);
            }

            var uri = ResolveIfTemporaryUri(remote.Url);
            // When both URLs match, the resolved one is reused instead of asking the service
            // twice. A push URL without the scheme passes through unchanged.
            var pushUri = remote.Url == remote.PushUrl ? uri : ResolveIfTemporaryUri(remote.PushUrl);
            repository.Network.Remotes.Update(remote.Name,
                x => x.Url = uri,
                x => x.PushUrl = pushUri);
            // Looks the remote up again by name so the caller gets it with its updated URLs.
            return repository.Network.Remotes[remote.Name];
        }

        public TemporaryRemote AddIfTemporaryRemote([NotNull] Repository repository, [NotNull] Remote sourceRemote)
        {
            return new TemporaryRemote(repository, ResolveRemote(repository, sourceRemote), this);
        }

        public void RemoveIfTemporaryRemote(Repository repository, TemporaryRemote substituteRemote)
        {
            // Without a backup there is nothing to restore, and the remote stays as it is.
            if (repository.Network.Remotes.Any(x => x.Name == BACKUP_REMOTE_NAME))
            {
                var tempRemote = repository.Network.Remotes[BACKUP_REMOTE_NAME];
                repository.Network.Remotes.Update(substituteRemote.Remote.Name,
                    x => x.Url = tempRemote.Url,
                    x => x.PushUrl = tempRemote.PushUrl);
                // The backup is read before it is removed, since its URLs are the ones written
                // back.
                repository.Network.Remotes.Remove(BACKUP_REMOTE_NAME);
            }
        }
    }
}
