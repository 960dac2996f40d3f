/*
 * Describes one version control backend: its names and capability flags, how it builds main-branch
 * and remote-repository descriptors, and how it reads, cleans and configures a working copy. The
 * capability flags cover support, enablement, remote commit retrieval, info update, migration and
 * merging with uncommitted changes.
 */
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Api
{
    [RegisterAll]
    public interface IVersionControlSystem
    {
        string Name { get; }

        string Label { get; }

        string Type { get; }

        bool IsEnabled { get; }

        bool IsDefault { get; }

        bool IsSupported { get; }

        bool IsPrivateEnabled { get; }

        bool CanRetrieveRemoteBranchCommits { get; }

        bool SupportsInfoUpdate { get; }

        bool CanBeMigrated { get; }

        bool CanMergeWithUncommittedChanges { get; }

        ILocalGitBranch GetMainBranch();

        IRemoteRepository CreateRemoteRepositoryDescriptor(string repositoryUrl);

        bool IsEndRevisionValid(ICommitInfo start, ICommitInfo end);

        string TeamServerLocation(string projectId);

        /// <summary>
        /// Returns the working copy's local branch and remote URL together, or a failed Result.
        /// </summary>
        Result<(ILocalGitBranch localBranch, string remoteUrl)> RetrieveWorkingCopyInfo(
            string projectPath);

        bool CanManage(IGitBranch branch);

        void ForceCleanup(string projectDir);

        bool Supports(RepositoryType repositoryType);

        string GetRepositoryCloneType(string projectDirectory);
        void UpdateTemporaryRemoteConfiguration(string projectDirectory);
        void FetchAndUpdateTemporaryRemoteCredentials(string sprintrProjectId);
    }
}
