/*
 * Handles team server Git remotes. It extracts a project id from a remote URL, detects and
 * resolves temporary remote URIs, adds and removes substitute temporary remotes, and initializes a
 * team server remote.
 */
using LibGit2Sharp;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl
{
    internal interface IGitRemoteResolver
    {
        string GetProjectIdFromUrl(string remoteUri);
        bool IsGitTemporaryRemote(Remote remote);
        string ResolveIfTemporaryUri(string remoteUri);
        /// <summary>
        /// The TemporaryRemote returned here is the value that RemoveIfTemporaryRemote takes back.
        /// </summary>
        TemporaryRemote AddIfTemporaryRemote(Repository repository, Remote sourceRemote);
        void RemoveIfTemporaryRemote(Repository repository, TemporaryRemote substituteRemote);
        void InitializeTeamServerRemote(Repository repo, Remote remote, string remoteUrl);
    }
}
