/*
 * Builds the descriptions of apps shown to the user, either from a project file on disk or from an
 * online project record. For a disk project, GetOnDiskAppDescription first fills an AppDescription
 * from the file name. It then asks the version control manager whether the project is versioned,
 * opens a local checkout to read the current branch and repository state, and looks up the linked
 * online project to choose the location name and display name. Only after all those fields are set
 * does it derive ShortCaption and Caption from them, so the two caption helpers depend on that
 * order. Online descriptions skip every disk lookup and use fixed captions.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// Plain data holder filled by AppDescriptionProvider. Which properties are set depends on how
    /// far generation got: an unversioned disk project, for example, has no branch, no version
    /// control system and no project id.
    /// </summary>
    public sealed class AppDescription
    {
        public string Name { get; set; }

        public bool IsDiskProject { get; set; }

        public IVersionControlSystem VersionControlSystem { get; set; }

        public bool IsVersioned { get; set; }

        public bool IsObsoleteSvnApp { get; set; }

        public bool NeedsUpgrade { get; set; }

        public string ProjectFilePath { get; set; }

        public string BranchName { get; set; }

        public string BranchShortCaption { get; set; }

        public ISprintrProject SprintrProject { get; set; }

        public string SprintrProjectId { get; set; }

        /// <summary>
        /// True whenever SprintrProjectId is neither null nor empty. The linked SprintrProject
        /// object can still be null if no loaded project matches that id.
        /// </summary>
        public bool IsSprintrProject() => !String.IsNullOrEmpty(this.SprintrProjectId);

        public string LocationName { get; set; }

        public string ShortCaption { get; set; }

        public string Caption { get; set; }
    }

    [Service]
    internal class AppDescriptionProvider : IAppDescriptionProvider
    {
        /// <summary>
        /// Short caption for projects that need an upgrade; GetCaption writes the same text inline
        /// rather than reading this constant.
        /// </summary>
        private const string VERSION_7_OR_OLDER = "Zenranix 7 or below";
        /// <summary>
        /// Location names chosen by whether a versioned disk project has a project id. TEAM_SERVER
        /// also fills all three captions of online descriptions.
        /// </summary>
        private const string TEAM_SERVER = "Team Server";
        private const string PRIVATE_SERVER = "Private Server";

        private readonly ISprintrProjectManager sprintrProjectManager;

        private readonly ILocalCheckoutFactory localCheckoutFactory;

        private readonly IVersionControlManager versionControlManager;

        private readonly IRepositoryStatusService repositoryStatusService;


        public AppDescriptionProvider(ISprintrProjectManager sprintrProjectManager, ILocalCheckoutFactory localCheckoutFactory, IVersionControlManager versionControlManager,
            IRepositoryStatusService repositoryStatusService)
        {
            this.sprintrProjectManager = sprintrProjectManager;
            this.localCheckoutFactory = localCheckoutFactory;
            this.versionControlManager = versionControlManager;
            this.repositoryStatusService = repositoryStatusService;
        }

        /// <summary>
        /// Prefers the distributable Version over BasedOnVersion. For example, a non-distributable
        /// project based on 2.1 gives "[2.1]", and one with neither value gives an empty string.
        /// </summary>
        public string GetSolutionVersionDescription(IProject project)
        {
            var settings = project.Settings.DistributionSettings;
            if (settings.IsDistributable)
            {
                return "[" + settings.Version + "]";
            }
            if (!String.IsNullOrWhiteSpace(settings.BasedOnVersion))
            {
                return "[" + settings.BasedOnVersion + "]";
            }
            return "";
        }

        /// <summary>
        /// defaultLocationName survives as LocationName only when the project is unversioned or has
        /// no usable local checkout; otherwise it is overwritten with a server name.
        /// </summary>
        public AppDescription GetOnDiskAppDescription(string projectFilePath, string defaultLocationName = null)
        {
            AppDescription description = GenerateOnDiskAppDescription(projectFilePath, defaultLocationName);

            description.ShortCaption = GetShortCaption(description);
            description.Caption = GetCaption(description);
            return description;
        }

        private AppDescription GenerateOnDiskAppDescription(string projectFilePath, string defaultLocationName = null)
        {
            AppDescription appDescription = CreateOnDiskAppDescription(projectFilePath, defaultLocationName);
            ProjectVersioningInfo versioningInfo = this.versionControlManager.GetProjectVersioningInfo(projectFilePath);
            appDescription.IsVersioned = versioningInfo.IsVersioned();
            appDescription.IsObsoleteSvnApp = versioningInfo.IsObsoleteSvnApp;
            // Unversioned projects stop here, keeping the file-name Name and the default location,
            // so GetShortCaption later shows just that location.
            if (!appDescription.IsVersioned)
            {
                return appDescription;
            }
            appDescription.VersionControlSystem = versioningInfo.VersionControlSystem;
            // TryCreate returns an option. When no checkout can be built, NeedsUpgrade is copied
            // from the versioning info and the branch fields stay unset; this is the only place
            // NeedsUpgrade is set.
            var option = this.localCheckoutFactory.TryCreate(projectFilePath);
            if (!option.HasValue)
            {
                appDescription.NeedsUpgrade = versioningInfo.NeedsUpgrade;
                return appDescription;
            }
            // Only the branch half of the checkout pair is used.
            var (_, localGitBranch) = option.Value;
            appDescription.BranchName = localGitBranch.Name;
            // The short caption reflects any rebase, merge, cherry-pick or revert in progress in
            // the project's directory.
            appDescription.BranchShortCaption = this.GetAppShortCaption(localGitBranch, Path.GetDirectoryName(projectFilePath));
            appDescription.SprintrProjectId = this.sprintrProjectManager.GetSprintrProjectID(projectFilePath);
            // A checkout without a project id counts as a private server.
            if (!appDescription.IsSprintrProject())
            {
                appDescription.LocationName = PRIVATE_SERVER;
                return appDescription;
            }
            appDescription.LocationName = TEAM_SERVER;
            // Looks the id up among the manager's loaded projects; if none matches, Name keeps the
            // file name.
            appDescription.SprintrProject = this.sprintrProjectManager.Projects.FirstOrDefault(sp => sp.ProjectID == appDescription.SprintrProjectId);
            if (appDescription.SprintrProject != null)
            {
                appDescription.Name = appDescription.SprintrProject.Name;
            }
            return appDescription;
        }

        /// <summary>
        /// Example: during a rebase at step 2 of 5 on branch 'main', this returns "Rebasing 2/5
        /// ('main')". With no such operation in progress, it falls back to the branch's own short
        /// caption.
        /// </summary>
        private string GetAppShortCaption(ILocalGitBranch branch, string projectDirectory)
        {
            // Show metadata about the current status of the git repository if any of these are going on.
            var repoStatus = this.repositoryStatusService.GetStatus(projectDirectory);
            switch (repoStatus)
            {
                case GitRepositoryStatus.Rebasing:
                    var shortRebaseState = this.repositoryStatusService.GetShortRebaseState(projectDirectory);
                    return $"Rebasing {shortRebaseState.CurrentStepIndex}/{shortRebaseState.TotalStepCount} ('{branch.Name}')";
                case GitRepositoryStatus.ResolvingMerge:
                    return "Merging ('" + branch.Name + "')";
                case GitRepositoryStatus.ResolvingCherryPick:
                    return "Cherry picking ('" + branch.Name + "')";
                case GitRepositoryStatus.ResolvingRevert:
                    return "Reverting ('" + branch.Name + "')";
                default:
                    return branch.ShortCaption;
            }
        }

        /// <summary>
        /// Builds a description for a project that is not on disk: no file path, no disk lookups,
        /// the branch always labelled "Main Line", and the version control system left null when
        /// the manager has none for the repository type.
        /// </summary>
        public AppDescription GetOnlineAppDescription(ISprintrProject sprintrProject)
        {
            var vcs = this.versionControlManager.GetVersionControlSystem(sprintrProject.RepositoryType);
            return new AppDescription
            {
                Name = sprintrProject.Name,
                BranchName = "Main Line",
                BranchShortCaption = "Main Line",
                IsDiskProject = false,
                SprintrProjectId = sprintrProject.ProjectID,
                SprintrProject = sprintrProject,
                LocationName = AppDescriptionProvider.TEAM_SERVER,
                ShortCaption = AppDescriptionProvider.TEAM_SERVER,
                Caption = AppDescriptionProvider.TEAM_SERVER,
                VersionControlSystem = vcs.HasValue ? vcs.Value : null,
            };
        }

        /// <summary>
        /// Starting point for every disk description. Name is the file name without its extension,
        /// so "apps/Shop.ext" gives "Shop".
        /// </summary>
        private static AppDescription CreateOnDiskAppDescription(string projectFilePath, string defaultLocationName)
        {
            return new AppDescription
            {
                Name = System.IO.Path.GetFileNameWithoutExtension(projectFilePath),
                IsDiskProject = true,
                ProjectFilePath = projectFilePath,
                LocationName = defaultLocationName
            };
        }

        /// <summary>
        /// Checks run in this order: the upgrade label first, then the plain location for
        /// unversioned projects, then branch plus location and label. Example: branch caption
        /// "main", location "Team Server" and label "Git" give "main (Team Server, Git)"; an empty
        /// label drops the comma and gives "main (Team Server)".
        /// </summary>
        private static string GetShortCaption(AppDescription appDescription)
        {
            if (appDescription.NeedsUpgrade)
            {
                return VERSION_7_OR_OLDER;
            }
            if (!appDescription.IsVersioned)
            {
                return appDescription.LocationName;
            }
            var vcs = appDescription.VersionControlSystem;
            return $"{appDescription.BranchShortCaption} ({appDescription.LocationName}{(string.IsNullOrEmpty(vcs.Label) ? "" : ", ")}{vcs.Label})";
        }

        /// <summary>
        /// Appends details in parentheses only for versioned projects whose version control system
        /// reports IsSupported. The location is lower-cased and included only when there is no
        /// project id. Example: Name "Shop", branch "main", Private Server, label "Git" gives "Shop
        /// (main, private server, Git)".
        /// </summary>
        private static string GetCaption(AppDescription appDescription)
        {
            var s = new StringBuilder(appDescription.Name);
            if (appDescription.NeedsUpgrade)
            {
                s.Append(" (Zenranix 7 or below)");
                return s.ToString();
            }

            if (appDescription.IsVersioned)
            {
                // A null version control system counts as unsupported, leaving the caption as just
                // the name.
                if (appDescription.VersionControlSystem?.IsSupported ?? false)
                {
                    s.Append($" ({appDescription.BranchShortCaption}");
                    if (!appDescription.IsSprintrProject())
                    {
                        s.Append($", {appDescription.LocationName?.ToLower()}");
                    }
                    if (!string.IsNullOrEmpty(appDescription.VersionControlSystem.Label))
                    {
                        s.Append($", {appDescription.VersionControlSystem.Label}");
                    }
                    s.Append(")");
                }
            }
            return s.ToString();
        }
    }
}
