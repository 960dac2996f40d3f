using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Operations.Git;

namespace Zenranix.Modeler.VersionControl.Git;

[Service, SuppressMessage("Code Quality", "IDE0051:Remove unused private members", Justification = "Used by dependency injection framework")]
internal class GitSprintrProjectInfoProvider : ISprintrProjectInfoProvider, Zenranix.Modeler.Sprintr.ISprintrProjectInfoProvider
{
    private readonly IGitRepositoryService gitRepositoryService;
    private readonly IEnumerable<IVersionControlSystem> versionControlSystems;

    public GitSprintrProjectInfoProvider(
        IGitRemoteResolver gitRemoteResolver,
        IGitRepositoryService gitRepositoryService,
        IEnumerable<IVersionControlSystem> versionControlSystems)
    {
        this.versionControlSystems = versionControlSystems;
        this.gitRepositoryService = gitRepositoryService;
    }

    public Result<SprintrProjectInfo> TryGetInfoFromDirectory(string projectDirectory)
    {
        // Repository.IsValid accepts only a directory that is itself a repository or its .git
        // folder, so a subfolder of a working tree fails here.
        if (!global::LibGit2Sharp.Repository.IsValid(projectDirectory))
        {
            return Result.Failure<SprintrProjectInfo>("Not a Git repository.");
        }

        using var repository = new global::LibGit2Sharp.Repository(projectDirectory);
        
        // If project was cloned using tmp repositoryUrl, zenranix.sprintr-project-id will contain the actual Sprintr ID.
        if (gitRepositoryService.GetConfigValue<string>(projectDirectory, "zenranix.sprintr-project-id").IsOk(out var sprintrProjectId) && !string.IsNullOrWhiteSpace(sprintrProjectId))
        {
            return TryGetInfoFromId(sprintrProjectId);
        }

        return Result.Failure<SprintrProjectInfo>("Not a Sprintr project.");
    }

    // The older generation's name for the same look-up, under which the sprintr connector asks its info providers.
    public Result<VersionControl.Operations.Results.SprintrProjectInfo> TryGetInfo(string projectDirectory) =>
        TryGetInfoFromDirectory(projectDirectory) is { Successful: true } info
            ? Result.Success(new VersionControl.Operations.Results.SprintrProjectInfo(info.Value.SprintrProjectID))
            : Result.Failure<VersionControl.Operations.Results.SprintrProjectInfo>("Not a Sprintr project.");

    public Result<SprintrProjectInfo> TryGetInfoFromId(string sprintrProjectId)
    {
        if(string.IsNullOrEmpty(sprintrProjectId))
        {
            return Result.Failure<SprintrProjectInfo>("Invalid Sprintr project ID.");
        }
        
        // The first enabled system that supports the Git team server supplies the URL; when none matches, the
        // info is still returned successfully with a null repository URL.
        var repositoryUrl = versionControlSystems.FirstOrDefault(s=> s.IsEnabled && s.Supports(RepositoryType.Git))
            ?.TeamServerLocation(sprintrProjectId);
        var info = new SprintrProjectInfo(sprintrProjectId, repositoryUrl);
        
        return Result.Success(info);
    }
}
