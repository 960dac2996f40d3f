/*
 * Manages a dedicated Git branch of release snapshots for the open app, using fixed dependencies
 * injected through the constructor. Create branches it from the current HEAD commit, carrying that
 * commit's Git notes as metadata, and pushes it. CheckoutVendorBranch clones the remote of the
 * current checkout into a temporary folder with that branch selected and returns the folder path.
 * PushVendorBranch then runs file management, fetch, commit and push on such a folder, described
 * by a VendorCheckoutProjectInfo. The query members read the open project from the project manager
 * and answer false when there is none, when it is not under version control, or when its system is
 * not Git.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Operations.Git;
using Zenranix.Modeler.VersionControl.Status;
using LibGit2Sharp;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;

namespace Zenranix.Modeler.ProtectedModules.Solutions.Upgrade.VendorBranch;

[Service]
internal class VendorBranchManager : IVendorBranchManager
{
    /// <summary>
    /// Shared by every branch operation here; IsVendorBranchName ignores case, but IsOnBranch and
    /// GetVendorBranch compare names exactly, so "Solution-Releases" only passes the first.
    /// </summary>
    public const string VENDOR_BRANCH_NAME = "solution-releases";
    private readonly IProjectManager projectManager;
    private readonly IOnlineServicesManager onlineServicesManager;
    private readonly ILocalCheckoutFactory localCheckoutFactory;
    private readonly IVersionControlManager versionControlManager;
    private readonly IDialogs dialogs;
    private readonly IGitCommandLineClientFactory gitCommandLineClientFactory;
    private readonly IProjectFileLoader projectFileLoader;
    private readonly IModelerVersionProvider modelerVersionProvider;
    private readonly IBaseFileCacheManager baseFileCacheManager;
    private readonly IMprRepository mprRepository;
    private readonly ICommitStateFactory commitStateFactory;
    private readonly IGitVersionControlSystem gitVersionControlSystem;
    private readonly IMetadataRetriever metadataRetriever;
    private readonly IRevisionMetadataManager revisionMetadataManager;

    public VendorBranchManager(
        IProjectManager projectManager,
        IOnlineServicesManager onlineServicesManager,
        ILocalCheckoutFactory localCheckoutFactory,
        IVersionControlManager versionControlManager,
        IDialogs dialogs,
        IGitCommandLineClientFactory gitCommandLineClientFactory,
        IProjectFileLoader projectFileLoader,
        IModelerVersionProvider modelerVersionProvider,
        IBaseFileCacheManager baseFileCacheManager,
        IMprRepository mprRepository,
        ICommitStateFactory commitStateFactory,
        IGitVersionControlSystem gitVersionControlSystem,
        IMetadataRetriever metadataRetriever,
        IRevisionMetadataManager revisionMetadataManager)
    {
        this.projectManager = projectManager;
        this.onlineServicesManager = onlineServicesManager;
        this.localCheckoutFactory = localCheckoutFactory;
        this.versionControlManager = versionControlManager;
        this.dialogs = dialogs;
        this.gitCommandLineClientFactory = gitCommandLineClientFactory;
        this.projectFileLoader = projectFileLoader;
        this.modelerVersionProvider = modelerVersionProvider;
        this.baseFileCacheManager = baseFileCacheManager;
        this.mprRepository = mprRepository;
        this.commitStateFactory = commitStateFactory;
        this.gitVersionControlSystem = gitVersionControlSystem;
        this.metadataRetriever = metadataRetriever;
        this.revisionMetadataManager = revisionMetadataManager;
    }

    /// <summary>
    /// Evaluated on each read, so every access repeats the version control lookups in
    /// GetVendorBranchExists.
    /// </summary>
    public bool VendorBranchExists => GetVendorBranchExists();

    public bool Create(IProject? currentProject)
    {
        if (currentProject is null)
        {
            return false;
        }

        if (!onlineServicesManager.IsVersionControlled(currentProject))
        {
            dialogs.Info("This app cannot be uploaded because it is already version controlled.");
            return false;
        }

        // Disposed at the end of Create; it is only used to read HEAD and its tip commit.
        using var repo = new Repository(currentProject.ProjectDir);
        // The new branch starts at the tip of the branch currently checked out.
        var mainBranch = repo.Head;
        if (mainBranch == null)
        {
            throw new InvalidOperationException("Cannot determine main branch");
        }

        // A failed notes read is not fatal: the empty string below is passed to FromJson instead,
        // so the branch is still created.
        var metadataResult = versionControlManager.GetOperation<IGitReadNotesOperation>(gitVersionControlSystem).Execute(currentProject.ProjectDir, mainBranch.Tip.Sha);
            
        var notesString = metadataResult.IsOk ? metadataResult.OkValue : string.Empty;
        // The commit info has no tree changes; it only gives the starting commit and its metadata.
        var createGitBranchRequest = new CreateGitBranchRequest(
            VENDOR_BRANCH_NAME,
            currentProject.ProjectDir,
            new GitCommitInfo(mainBranch.Tip, revisionMetadataManager.FromJson(notesString), Array.Empty<TreeEntryChanges>()));
        if (versionControlManager.GetOperation<ICreateBranchOperation>(gitVersionControlSystem).Execute(createGitBranchRequest).IsError)
        {
            dialogs.Info(Localizations.I18n("Could not create the {0} branch", VENDOR_BRANCH_NAME));
            return false;
        }
        // Branch creation and push are separate steps; if the push fails, the branch created above
        // is not removed.
        if (versionControlManager.GetOperation<IPushChangesOperation>(gitVersionControlSystem).Execute(currentProject.ProjectDir).IsError)
        {
            dialogs.Info(Localizations.I18n("Could not push the {0} branch", VENDOR_BRANCH_NAME));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the path of the temporary folder on success, or a failure with a message for the
    /// first step that fails.
    /// </summary>
    public Result<string> CheckoutVendorBranch()
    {
        var currentProject = projectManager.Project;
        if (currentProject is null)
        {
            return Result.Failure<string>("No project open.");
        }

        // Item1 of the local checkout gives the remote URI that is cloned; the current working
        // folder itself is not touched.
        var localBranchResult = localCheckoutFactory.TryCreate(currentProject.FilePath);
        if (!localBranchResult.HasValue)
        {
            return Result.Failure<string>("Cannot get local checkout.");
        }

        var gitCliResult = gitCommandLineClientFactory.TryCreate();
        if (gitCliResult.IsError)
        {
            return Result.Failure<string>("Cannot create Git CLI.");
        }

        var tempDirectoryName = this.GetTempDirectoryName();
        // The clone targets the vendor branch by name and skips checkout of files.
        var cloneResult = gitCliResult.OkValue.CloneNoCheckout(localBranchResult.Value.Item1.RemoteUri, tempDirectoryName, VENDOR_BRANCH_NAME);
        if (!cloneResult.IsOk)
        {
            return Result.Failure<string>(cloneResult.ErrorValue.ErrorMessage);
        }

        return Result.Success(tempDirectoryName);
    }

    /// <summary>
    /// The steps run in a fixed order: file management, fetch, commit, then push; any failure stops
    /// the sequence and returns that failure.
    /// </summary>
    public Result PushVendorBranch(VendorCheckoutProjectInfo projectInfo, string message, IProgressInfo info)
    {
        // prepare the checkout, do add/remove file management
        var mgmtResult = versionControlManager.GetOperation<IDoFileManagementOperation>(projectInfo.ProjectDir).Execute(new DoFileManagementRequest(
            projectInfo.Name,
            projectInfo.ProjectDir,
            projectInfo.FilePath));
            
        if (mgmtResult.Failed)
        {
            return mgmtResult;
        }

        // Fetch errors are wrapped with NotI18n, so their message text is passed on untranslated.
        if (versionControlManager.GetOperation<IFetchOperation>(projectInfo.ProjectDir).Execute(projectInfo.ProjectDir, false).IsError(out var fetchError))
        {
            return Result.Failure(Localizations.NotI18n(fetchError.ErrorMessage));
        }

        // Only the operation is resolved here; it runs after the project is loaded and the commit
        // state is built.
        var projectRevResult = versionControlManager.GetOperation<ICommitOperation>(projectInfo.ProjectDir);
            
        // then load the files for the RootElement and generate a cache
        // then commit this project to the VendorBranch
        var commitProject = projectFileLoader.Load(info, projectInfo.FilePath, false);
        // The cache is built for the project just loaded from the vendor folder, not the project
        // open in the modeler.
        var revStatusCache = new RevStatusCache(
            baseFileCacheManager,
            mprRepository,
            versionControlManager,
            modelerVersionProvider,
            commitProject.Project,
            metadataRetriever);

        // Refreshed before the commit state is created, since the factory call below receives this
        // cache.
        revStatusCache.DoRefresh(info);

        // When set, the version is appended to the message in square brackets after a space; a
        // null, empty or whitespace value leaves the message unchanged.
        var mprVersion = commitProject.Project.Settings.DistributionSettings.BasedOnVersion;

        if (!string.IsNullOrWhiteSpace(mprVersion))
        {
            message += $" [{mprVersion}]";
        }

        // The same message, including any appended version, goes into the commit state and into
        // the commit request below.
        var commitState = this.commitStateFactory.Create(commitProject.Project, VENDOR_BRANCH_NAME, message, revStatusCache);

        var commitResult = projectRevResult.Execute(new CommitRequest(projectInfo.ProjectDir, message, commitState.Metadata), true);
        // A NothingToCommitError is not treated as failure, so the push still runs when the folder
        // has no changes.
        if (commitResult.IsError && commitResult.ErrorValue is not NothingToCommitError)
        {
            return Result.Failure(Localizations.NotI18n(commitResult.ErrorValue.ErrorMessage));
        }

        // then push that commit to the VendorBranch
        var pushResult = versionControlManager.GetOperation<IPushChangesOperation>(projectInfo.ProjectDir).Execute(projectInfo.ProjectDir);
        if (pushResult.IsError)
        {
            return Result.Failure(Localizations.NotI18n(pushResult.ErrorValue.ErrorMessage));
        }

        return Result.Success();
    }

    private string GetTempDirectoryName()
    {
        // Built from the local time in 12-hour format, e.g. 2:05:09 PM gives "Up-02-05-09" under
        // the system temp path.
        return Path.Combine(Path.GetTempPath(), $"Up-{DateTime.Now:hh-mm-ss}");
    }

    public bool IsOnVendorBranch()
    {
        return this.IsOnBranch(VENDOR_BRANCH_NAME);
    }

    /// <summary>
    /// Answers true only for a Git-controlled open project whose local checkout exists and whose
    /// current branch (Item2) has exactly this name.
    /// </summary>
    private bool IsOnBranch(string branchName)
    {
        var currentProject = projectManager.Project;
        if (currentProject is null)
        {
            return false;
        }
            
        if (this.onlineServicesManager.IsVersionControlled(currentProject))
        {
            var versionInfo = this.versionControlManager.GetProjectVersioningInfo(currentProject.FilePath);
            if (versionInfo.VersionControlSystem is IGitVersionControlSystem)
            {
                var localBranch = localCheckoutFactory.TryCreate(currentProject.FilePath);
                return localBranch.HasValue && localBranch.Value.Item2.Name.Equals(branchName);
            }
        }

        return false;
    }

    /// <summary>
    /// Requires a local checkout before asking whether the branch exists; a failed existence check
    /// counts as absent, the same as a false result.
    /// </summary>
    private bool GetVendorBranchExists()
    {
        var currentProject = projectManager.Project;
        if (currentProject is null)
        {
            return false;
        }
            
        if (this.onlineServicesManager.IsVersionControlled(currentProject))
        {
            var versionInfo = this.versionControlManager.GetProjectVersioningInfo(currentProject.FilePath);
            if (versionInfo.VersionControlSystem is IGitVersionControlSystem)
            {
                var localBranch = localCheckoutFactory.TryCreate(currentProject.FilePath);
                if (!localBranch.HasValue)
                {
                    return false;
                }

                var remoteBranchExistsResult = this.versionControlManager
                    .GetOperation<IGetBranchExistsNoFetchOperation>(gitVersionControlSystem)
                    .Execute(currentProject.ProjectDir, VENDOR_BRANCH_NAME);
                if (remoteBranchExistsResult.IsOk && remoteBranchExistsResult.OkValue)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike the other checks in this class, this comparison ignores case using the invariant
    /// culture.
    /// </summary>
    public static bool IsVendorBranchName(string revLineName)
    {
        return revLineName.Equals(VENDOR_BRANCH_NAME, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Single throws if no local branch has this exact name or if more than one does, so callers
    /// should first make sure the branch exists locally.
    /// </summary>
    public ILocalGitBranch GetVendorBranch(string projectDirectory) =>
        this.versionControlManager.GetOperation<IGetLocalBranchesOperation>(this.gitVersionControlSystem).Execute(projectDirectory).OkValue.Branches.Single(
            branch => branch.Name.Equals(VENDOR_BRANCH_NAME));
}

/// <summary>
/// Carries the three values PushVendorBranch needs: ProjectDir selects the version control
/// operations and working folder, FilePath is loaded and handed to file management, and Name is
/// passed to file management.
/// </summary>
public class VendorCheckoutProjectInfo
{
    public VendorCheckoutProjectInfo(string name, string projectDir,  string filePath)
    {
        this.Name = name;
        this.ProjectDir = projectDir;
        this.FilePath = filePath;
    }

    public string ProjectDir { get; }
    public string Name { get; }
    public string FilePath { get; }
}
