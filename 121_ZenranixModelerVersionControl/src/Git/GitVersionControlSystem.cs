/*
 * Presents Git as a version-control system: fixed capability flags, a setting read for private
 * use, and work delegated to injected services. Clone-type lookup, the main branch and temporary
 * remote configuration or credentials each go to their own collaborator, while cleanup deletes Git
 * files through the file system. Several operations, such as reading working-copy info or
 * validating an end revision, are answered with a fixed failure or false. The class keeps no state
 * beyond its injected services, so calls need no particular order.
 */
using System;
using System.IO;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Operations.Git;

namespace Zenranix.Modeler.VersionControl.Git;

[Service]
public class GitVersionControlSystem : IGitVersionControlSystem
{
    private readonly IModelerSettingsManager modelerSettingsManager;
    private readonly IFileSystem fileSystem;
    private readonly IGitRepositoryService gitRepositoryService;
    private readonly IGitBranchFactory gitBranchFactory;
    private readonly IGitRemoteResolver gitRemoteResolver;

    public GitVersionControlSystem(
        IModelerSettingsManager modelerSettingsManager,
        IFileSystem fileSystem,
        IGitRepositoryService gitRepositoryService,
        IGitBranchFactory gitBranchFactory,
        IGitRemoteResolver gitRemoteResolver)
    {
        this.modelerSettingsManager = modelerSettingsManager;
        this.fileSystem = fileSystem;
        this.gitRepositoryService = gitRepositoryService;
        this.gitBranchFactory = gitBranchFactory;
        this.gitRemoteResolver = gitRemoteResolver;
    }

    public bool IsEnabled => true;
    public bool IsDefault => true;
    /// <summary>
    /// Read from the settings manager on every access, so a settings change shows up without
    /// creating a new instance.
    /// </summary>
    public bool IsPrivateEnabled => modelerSettingsManager.Settings.EnableGitPrivateVersionControl;
    
    public ILocalGitBranch GetMainBranch() => gitBranchFactory.MainBranch;

    public string GetRepositoryCloneType(string projectDirectory)
    {
        // A successful lookup is turned into its enum name as text; a failed one yields the name
        // of Full.
        var cloneType = gitRepositoryService.GetRepositoryCloneType(projectDirectory);
        // A failed clone-type lookup is reported as Full rather than surfaced as an error.
        return cloneType.IsOk ? cloneType.OkValue.ToString() : GitRepositoryCloneType.Full.ToString();
    }

    /// <summary>
    /// The string is parsed with the Uri constructor, which throws on null and on malformed or
    /// relative text.
    /// </summary>
    public IRemoteRepository CreateRemoteRepositoryDescriptor(string repositoryUrl) => new GitRepository(this, new Uri(repositoryUrl));

    /// <summary>
    /// Returns false for any pair of commits, so no end revision is ever accepted by this system.
    /// </summary>
    public bool IsEndRevisionValid(ICommitInfo start, ICommitInfo end) => false;
    
    public string Type => "Git";

    public string Label => Name;
    
    public bool CanRetrieveRemoteBranchCommits => false;

    public bool SupportsInfoUpdate => false;

    public bool CanBeMigrated => false;

    public string TeamServerLocation(string projectId) => $"zenranix-git://api/{projectId}";

    /// <summary>
    /// Always a failure carrying only the message, with no exception attached.
    /// </summary>
    public Result<(ILocalGitBranch localBranch, string remoteUrl)> RetrieveWorkingCopyInfo(string projectPath) =>
        CreateFailure("Git app doesn't support updating the project info with the values extracted from the project folder");

    public string Name => "Git";
    public bool CanMergeWithUncommittedChanges => false;
    public bool IsSupported => true;
    /// <summary>
    /// Only Git team-server repositories are claimed, which is what makes this system match the lookup in
    /// the Sprintr info provider.
    /// </summary>
    public bool Supports(RepositoryType repositoryType) => repositoryType == RepositoryType.Git;

    private static Result<(ILocalGitBranch Branch, string Url)> CreateFailure(string message, Exception? ex = null) =>
        Result.Failure<(ILocalGitBranch Branch, string Url)>(ex, message);

    /// <summary>
    /// Only instances of the LocalGitBranch class from the Branches namespace qualify; any other
    /// IGitBranch implementation is refused.
    /// </summary>
    public bool CanManage(IGitBranch branch) => branch is Branches.LocalGitBranch;
    
    public override string ToString() => Name;
    
    /// <summary>
    /// Removes the repository metadata folder first and then the ignore file, both directly under
    /// the project directory.
    /// </summary>
    public void ForceCleanup(string projectDir)
    {
        fileSystem.DeleteDirectory(Path.Combine(projectDir, ".git"));
        fileSystem.DeleteFile(Path.Combine(projectDir, ".gitignore"));
    }
    
    public void UpdateTemporaryRemoteConfiguration(string projectDirectory) => 
        gitRemoteResolver.UpdateTemporaryRemoteGitConfiguration(projectDirectory);

    /// <summary>
    /// Hands the Sprintr project ID to the remote resolver, which does the credential fetch and
    /// update.
    /// </summary>
    public void FetchAndUpdateTemporaryRemoteCredentials(string sprintrProjectId) => 
        gitRemoteResolver.FetchAndUpdateSprintrGitCredentialsForSprintrProject(sprintrProjectId);
}
