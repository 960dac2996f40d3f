/*
 * Resolves and refreshes temporary Git access for projects hosted on the repository service.
 * Temporary URLs come from that service. The credentials embedded in them are stripped out and
 * stored in the user credential store, keyed by the bare URL. Repositories are marked through a
 * git config flag, and later updates read that flag plus a project-id key from the repository's
 * config to decide whether to refresh.
 */
using System;
using System.Linq;
using System.Web;
using LibGit2Sharp;
using Zenranix.Modeler.RepositoryService;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git;

[Service]
class GitRemoteResolver : IGitRemoteResolver
{
    private readonly IGitRepositoryServiceConnector repositoryService;
    private readonly IUserCredentialStore credentialStore;

    public GitRemoteResolver(IGitRepositoryServiceConnector repositoryService, IUserCredentialStore credentialStore)
    {
        this.repositoryService = repositoryService;
        this.credentialStore = credentialStore;
    }

    public void FetchAndUpdateSprintrGitCredentialsForSprintrProject(string projectId)
    {
        var accessInfo = repositoryService.GetTemporaryGitAccessInfo(projectId, false);
        
        // For user u and password p, the text u: and then p@ are removed, and a path /r becomes
        // /r/. The resulting URI is the key under which the URL-decoded user name and the password
        // are saved.
        var url = accessInfo.TemporaryUrl.EndsWith("/") ? accessInfo.TemporaryUrl : accessInfo.TemporaryUrl + "/";
        var username = accessInfo.Credentials.Username;
        var password = accessInfo.Credentials.Password;
        var cleanUrl = url
            .Replace(username + ":", string.Empty)
            .Replace(password + "@", string.Empty);

        credentialStore.Save(new Uri(cleanUrl), HttpUtility.UrlDecode(username), password);
    }

    /// <summary>
    /// A zenranix-git address (zenranix-git://api/{projectId}) becomes the temporary URL that the
    /// repository service gives for its project; any other address is returned as it is.
    /// </summary>
    public string ResolveIfTemporaryUri(string remoteUri)
    {
        // Anything that is not an absolute URI, or that uses another scheme, is returned
        // untouched. An address with host api and path /abc has LocalPath /abc, so abc is the
        // project id sent to the service.
        if (!Uri.TryCreate(remoteUri, UriKind.Absolute, out var uri) || uri.Scheme != GitConstants.ZENRANIX_GIT_URI_SCHEME)
        {
            return remoteUri;
        }

        return repositoryService.GetTemporaryGitAccessInfo(uri.LocalPath.Trim('/')).TemporaryUrl;
    }

    /// <summary>
    /// Does nothing unless the repository's config has the private-platform flag set and a
    /// non-blank project id; an absent flag reads as false.
    /// </summary>
    public void UpdateTemporaryRemoteGitConfiguration(string workingDirectory)
    {
        using var repo = new Repository(workingDirectory);
        if (!IsPrivateZenranixPlatform(repo))
        {
            return;
        }

        string sprintrProjectId = repo.Config.GetValueOrDefault<string>("zenranix.sprintr-project-id");
        if (string.IsNullOrWhiteSpace(sprintrProjectId))
        {
            return;
        }

        FetchAndUpdateSprintrGitCredentialsForSprintrProject(sprintrProjectId);
    }

    /// <summary>
    /// Writes the private-platform flag that UpdateTemporaryRemoteGitConfiguration later checks,
    /// then refreshes the credentials right away. This method writes only that flag, not the
    /// project-id key.
    /// </summary>
    public void UpdateTemporaryRemoteGitConfigurationForSprintrProject(string workingDirectory, ISprintrProject sprintrProject)
    {
        if (!sprintrProject.IsPrivateZenranixPlatform)
        {
            return;
        }

        using var repo = new Repository(workingDirectory);

        UpdateGitConfig(repo, "zenranix.private-zenranix-platform", "true");

        FetchAndUpdateSprintrGitCredentialsForSprintrProject(sprintrProject.ProjectID);
    }

    private static bool IsPrivateZenranixPlatform(IRepository repo)
    {
        return repo.Config.GetValueOrDefault<bool>("zenranix.private-zenranix-platform");
    }

    /// <summary>
    /// Set is used when the key already appears among the config entries, and Add when it does not.
    /// </summary>
    private static void UpdateGitConfig(IRepository repo, string key, string value)
    {
        if (repo.Config.Any(x=>x.Key == key))
        {
            repo.Config.Set(key, value);
        }
        else
        {
            repo.Config.Add(key, value);
        }
    }
}
