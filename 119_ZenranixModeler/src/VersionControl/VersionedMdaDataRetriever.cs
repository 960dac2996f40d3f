using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl;

/// <summary>
/// Retrieves the version-control versioning information of an MPR file, based on the specified project file path.
/// </summary>
[Service]
public class VersionedMdaDataRetriever : IVersionedMdaDataRetriever
{
    private readonly IVersionControlManager versionControlManager;
    private readonly ILocalCheckoutFactory localCheckoutFactory;
    private readonly IProcessRunnerFactory processRunnerFactory;
    private readonly IProcessFactory processFactory;
    private readonly IDialogs dialogs;
    private readonly IVersionControlErrorManager versionControlErrorManager;

    public VersionedMdaDataRetriever(
        IVersionControlManager versionControlManager,
        ILocalCheckoutFactory localCheckoutFactory,
        IProcessRunnerFactory processRunnerFactory,
        IProcessFactory processFactory,
        IDialogs dialogs,
        IVersionControlErrorManager versionControlErrorManager)
    {
        this.versionControlManager = versionControlManager;
        this.localCheckoutFactory = localCheckoutFactory;
        this.processRunnerFactory = processRunnerFactory;
        this.processFactory = processFactory;
        this.dialogs = dialogs;
        this.versionControlErrorManager = versionControlErrorManager;
    }

    /// <summary>
    /// Retrieves version control information about the project specified by <paramref name="projectFilePath"/> and <paramref name="projectDirectory"/>
    /// that is needed for creating a versioned mda.
    /// </summary>
    public Result<VersionedMdaData> RetrieveMdaInformation(string projectFilePath, string projectDirectory)
    {
        // One message serves every failure path, so the user sees the same text whichever step
        // failed.
        var defaultErrorMessage = (LocalizableString)"Failed to retrieve information.";

        // Only InvalidOperationException is caught here, which is what GetLocalCheckout throws
        // when the project has no synchronized checkout; other exceptions propagate.
        try
        {
            var process = processFactory.Create("Retrieve Information", true);
            var processRunner = processRunnerFactory.Create(process);

            var state = new VersionedMdaState(projectFilePath, projectDirectory);

            // Steps run in the order added; prerequisites come first so that a failed check
            // cancels before any branch or tag query runs.
            AddPrerequisitesStep(process, state);
            AddGetBranchesStep(process, state);
            AddGetLatestVersionsStep(process, state);
            AddRetrieveLatestRevisionStep(process, state);

            // A cancelled step makes Run return false; only steps that stored a
            // VersionControlError get the interactive error handling, others just return the
            // generic failure.
            if (!processRunner.Run())
            {
                if (state.Error.HasValue)
                {
                    versionControlErrorManager.HandleErrorInteractive(state.Error.Value);
                }

                return Result.Failure<VersionedMdaData>(defaultErrorMessage);
            }

            var versionedMda = state.BuildVersionedMdaData();
            return Result.Success<VersionedMdaData>(versionedMda);
        }
        catch (InvalidOperationException ex)
        {
            dialogs.Error(defaultErrorMessage, ex);
            return Result.Failure<VersionedMdaData>(ex);
        }
    }

    /// <summary>
    /// Retrieves version control information about the project specified by <paramref name="projectFilePath"/> and <paramref name="projectDirectory"/>
    /// that is needed for deployment.
    /// </summary>
    public Result<VersionedMdaData> RetrieveDeployInformation(string projectFilePath, string projectDirectory)
    {
        // Unlike RetrieveMdaInformation, this path skips the prerequisite and branch steps and
        // does not catch InvalidOperationException, so a missing checkout throws to the caller.
        var process = processFactory.Create("Retrieve Information", true);
        var processRunner = processRunnerFactory.Create(process);

        var state = new VersionedMdaState(projectFilePath, projectDirectory);

        AddGetLatestVersionsStep(process, state);
        AddRetrieveLatestRevisionStep(process, state);

        if (!processRunner.Run())
        {
            if (state.Error.HasValue)
            {
                versionControlErrorManager.HandleErrorInteractive(state.Error.Value);
            }

            return Result.Failure<VersionedMdaData>((LocalizableString)"Failed to retrieve information.");
        }

        // Branches were never fetched here, so the built data gets an empty branch list.
        var versionedMda = state.BuildVersionedMdaData();
        return Result.Success<VersionedMdaData>(versionedMda);
    }

    /// <summary>
    /// Add a step to verify prerequisites for creating a working copy using the version control system of the
    /// project-directory.
    /// If a specific VCS operation for checking prerequisites is available and the check fails,
    /// an error message is stored in the state and the process is canceled to halt further execution.
    /// </summary>
    private void AddPrerequisitesStep(IProcess process, VersionedMdaState state)
    {
        // The operation is optional per version control system; when none exists no step is added
        // and prerequisites count as met.
        var prerequisitesOperationOption = versionControlManager.TryGetOperation<ICheckVersionedMdaPrerequisitesOperation>(state.ProjectDirectory);

        if (prerequisitesOperationOption.HasValue)
        {
            process.AddStep("Check prerequisites", false, info =>
            {
                info.ReportMessage("Checking prerequisites...");

                if (prerequisitesOperationOption.Value.Execute(state.ProjectDirectory).IsError(out var err))
                {
                    state.Error = err;
                    info.RequestCancellation();
                }
            });
        }
    }

    /// <summary>
    /// Add a step that retrieves the branches that are present in the project.
    /// Discovered branches are stored in <paramref name="state"/>.
    /// If no branches can be found, the process is canceled.
    /// </summary>
    private void AddGetBranchesStep(IProcess process, VersionedMdaState state)
    {
        process.AddStep("Retrieve branch lines", false, info =>
        {
            info.ReportMessage("Retrieving branch lines...");

            // The checkout is looked up inside the step, so a missing checkout throws while the
            // process runs, not while steps are being added.
            var (localRepository, _) = GetLocalCheckout(state.ProjectFilePath);
            var getBranchesResult = versionControlManager
                .GetOperation<IGetLocalBranchesOperation>(localRepository.VersionControlSystem)
                .Execute(state.ProjectDirectory);

            if (getBranchesResult.IsError(out var err))
            {
                state.Error = err;
                info.RequestCancellation();
                return;
            }

            var branches = getBranchesResult.OkValue.Branches;
            // The list is copied so later changes to the operation's enumerable do not affect the
            // state.
            state.Branches = branches.ToList();
        });
    }

    /// <summary>
    /// Adds a step to retrieve latest versions involved in mda publications.
    ///
    /// Retrieves the version of the latest tagged publication per "branch".
    /// To be more precise: it can occur that the version-graph is branched. In those cases there will be multiple branches
    /// with projectpublications. For each of these branches we need to know what the current version is.
    ///
    /// Latest versions found are stored in <paramref name="state"/>.
    /// </summary>
    private void AddGetLatestVersionsStep(IProcess process, VersionedMdaState state)
    {
        process.AddStep("Retrieve latest versions", false, info =>
        {
            info.ReportMessage("Retrieving latest versions...");

            var (localRepository, _) = GetLocalCheckout(state.ProjectFilePath);

            var getTagsResult = versionControlManager
                .GetOperation<IGetTagsOperation>(localRepository.VersionControlSystem)
                .Execute(new GetTagsRequest(state.ProjectDirectory));

            if (getTagsResult.IsError(out var err))
            {
                state.Error = err;
                info.RequestCancellation();
                return;
            }

            var revTags = getTagsResult.OkValue;
            var latestVersions = new Dictionary<ILocalGitBranch, MdaVersion>();

            // Keeps the greatest version per branch; for tags 1.0.0, 1.2.0 and 1.1.0 on one branch
            // the entry ends as 1.2.0. A branch with no tags gets no entry.
            foreach (var tag in revTags)
            {
                // Branches are used as dictionary keys, so their equality decides which tags share
                // an entry.
                if (!latestVersions.ContainsKey(tag.Branch) || tag.Version.IsGreaterThan(latestVersions[tag.Branch]))
                {
                    latestVersions[tag.Branch] = tag.Version;
                }
            }
            
            state.LatestVersions = latestVersions;
        });
    }

    /// <summary>
    /// Add a step to retrieve the latest revision to be used as base for the versioned MDA data.
    /// Identifies the latest commit (HEAD) of the current branch and stores its revision in <paramref name="state"/>.
    /// </summary>
    private void AddRetrieveLatestRevisionStep(IProcess process, VersionedMdaState state)
    {
        process.AddStep("Retrieve latest revision", false, info =>
        {
            info.ReportMessage("Retrieving latest revision...");

            var (remoteRepo, currentBranch) = GetLocalCheckout(state.ProjectFilePath);

            var getHistoryOperation = versionControlManager.GetOperation<IGetCommitHistoryOperation>(remoteRepo.VersionControlSystem);
            // Asks for at most one commit starting at Head, so the first item is the newest commit
            // of the current branch.
            var getHistoryRequest = new CommitHistoryRequest(currentBranch, state.ProjectDirectory, maxCommits: 1, startCommit: Revision.Head, endCommit: Option.None, unitIds: null);
            var result = getHistoryOperation.Execute(getHistoryRequest);

            if (result.IsError(out var getHistoryError))
            {
                state.Error = getHistoryError;
                info.RequestCancellation();
                return;
            }

            // First() throws if the history comes back empty, for example on a branch with no
            // commits.
            var latestCommit = result.OkValue.First();
            state.LatestCommit = latestCommit;
            state.LatestRevision = latestCommit.Revision;
        });
    }

    /// <summary>
    /// Gets the information about the local version-control checkout belonging to the specified project.
    /// Throws an exception if the current project does not belong to a synchronized version-control repository.
    /// </summary>
    private (IRemoteRepository LocalRepository, ILocalGitBranch CurrentBranch) GetLocalCheckout(string projectFilePath)
    {
        // TryCreate yields no value when the project file is not in a synchronized repository;
        // that case is turned into an exception.
        var repositoryOption = localCheckoutFactory.TryCreate(projectFilePath);
        if (!repositoryOption.HasValue)
        {
            throw new InvalidOperationException(
                "An error occurred while retrieving version control information for the current project.");
        }

        return repositoryOption.Value;
    }

}

/// <summary>
/// Represents the state of retrieving version-control based versioning information for an mda.
/// </summary>
internal class VersionedMdaState
{
    /// <summary>
    /// Initializes an object of the current class.
    /// </summary>
    public VersionedMdaState(string projectFilePath, string projectDirectory)
    {
        ProjectFilePath = projectFilePath;
        ProjectDirectory = projectDirectory;
    }

    /// <summary>
    /// Gets the path to the project file of the current project.
    /// </summary>
    public string ProjectFilePath { get; }

    /// <summary>
    /// Gets the path to the project directory of the current project.
    /// </summary>
    public string ProjectDirectory { get; }

    /// <summary>
    /// Gets the latest commit that is checked out.
    /// </summary>
    public ICommitInfo? LatestCommit { private get; set; }

    /// <summary>
    /// Retrieves the branches.
    /// </summary>
    public IList<ILocalGitBranch>? Branches { private get; set; }

    /// <summary>
    /// Retrieves the latest known mda version per branch.
    /// </summary>
    public Dictionary<ILocalGitBranch, MdaVersion>? LatestVersions { private get; set; }

    /// <summary>
    /// Retrieves the latest revision.
    /// </summary>
    public Revision? LatestRevision { private get; set; }

    /// <summary>
    /// Retrieves the latest error.
    /// </summary>
    public Option<VersionControlError> Error { get; set; } = Option.None;

    /// <summary>
    /// Commit, revision and latest versions are required and checked here; branches are optional
    /// because the deploy path never fetches them.
    /// </summary>
    public VersionedMdaData BuildVersionedMdaData()
    {
        Validate.ArgumentNotNull(LatestCommit, nameof(LatestCommit));
        Validate.ArgumentNotNull(LatestRevision, nameof(LatestRevision));
        Validate.ArgumentNotNull(LatestVersions, nameof(LatestVersions));

        // A null branch list becomes empty, so the result never carries null branches.
        return new VersionedMdaData(LatestCommit, LatestRevision, Branches ?? [], LatestVersions);
    }
}
