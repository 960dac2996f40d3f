/*
 * Connects the modeler to the Sprintr portal through a WCF service client. It keeps a cached list
 * of the signed-in user's projects, fetches the current sprint's stories and changes a story's
 * status. Sign-in starts a background refresh through GetProjects, sign-out empties the list, and
 * both end by raising ProjectsChanged. Each portal call builds a fresh client for the current DTAP
 * environment and sends the shared service authentication with the user's name, access token and
 * numeric modeler version. Public portal operations throw InvalidOperationException when no user
 * is signed in, and service failures are either rethrown as connector exceptions through
 * HandleSprintrException or turned into failed Results.
 */
namespace Zenranix.Modeler.Sprintr
{
    using Zenranix.Common;
    using Zenranix.Modeler.Core.VersionControl;
    using Zenranix.Modeler.SprintrConnector;
    using Zenranix.Modeler.SprintrConnector.SprintrService;
    using Zenranix.Modeler.UserManagement;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.Utility.CommandLine;
    using Zenranix.Modeler.Utility.Logging;
    using Zenranix.Modeler.Utility.Settings;
    using Zenranix.Modeler.VersionControl.Extensions;
    using Zenranix.Modeler.VersionControl.Operations.Results;
    using Zenranix.Modeler.VersionControl.TeamServer;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Zenranix.Modeler.SprintrConnector.Features;

    [Service]
    public class SprintrConnector : ISprintrConnector, Api.ISprintrProjectManager
    {
        /// <summary>
        /// Fault code name that HandleSprintrException treats as an authentication failure rather
        /// than a general error.
        /// </summary>
        private const string NO_SPRINTR_ACCESS_CODE = "401";
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly ISignInManager signInManager;
        private readonly IEnvironmentProvider environmentProvider;
        private readonly IModelerVersionProvider modelerVersionProvider;
        private readonly IEnumerable<ISprintrFeatureParser> featureParsers;
        private readonly IEnumerable<ISprintrProjectInfoProvider> sprintrProjectInfoProviders;
        private readonly ITeamServerRepositoryService teamServerRepositoryService;
        private readonly IOptionProvider optionProvider;
        private readonly IMarketRestrictions marketRestrictions;
        private readonly authentication authentication;
        /// <summary>
        /// Cached project list; it is read and replaced only while projectsUpdateLock is held.
        /// </summary>
        private readonly List<ISprintrProject> projects;
        /// <summary>
        /// Serializes portal project fetches in GetProjects and the URL lookup in
        /// IsZenranixHostedProject, so a lookup never runs in the middle of a fetch.
        /// </summary>
        private readonly object sprintrConnectorLock = new object();
        /// <summary>
        /// Held only while the cached list is read or changed, so readers of Projects are not
        /// blocked for the length of a slow portal call.
        /// </summary>
        private readonly object projectsUpdateLock = new object();

        public event Action ProjectsChanged;

        public SprintrConnector(ISignInManager signInManager, IEnvironmentProvider environmentProvider, IModelerVersionProvider modelerVersionProvider, IEnumerable<ISprintrFeatureParser> featureParsers, IEnumerable<ISprintrProjectInfoProvider> sprintrProjectInfoProviders, ITeamServerRepositoryService teamServerRepositoryService, IOptionProvider optionProvider, IMarketRestrictions marketRestrictions)
        {
            this.signInManager = signInManager;
            this.environmentProvider = environmentProvider;
            this.modelerVersionProvider = modelerVersionProvider;
            this.featureParsers = featureParsers;
            this.sprintrProjectInfoProviders = sprintrProjectInfoProviders;
            this.teamServerRepositoryService = teamServerRepositoryService;
            this.optionProvider = optionProvider;
            this.marketRestrictions = marketRestrictions;
            // The connector subscribes for its lifetime: sign-in starts a background refresh and
            // sign-out empties the cache.
            signInManager.UserSignedIn += OnUserSignedIn;
            signInManager.UserSignedOut += OnUserSignedOut;
            // Service-level credentials built once and passed as the first argument of every
            // portal call, next to the user's own name and token.
            authentication = new authentication { username = "modeler", password = "<SPRINTR_SERVICE_PASSWORD>" };
            projects = new List<ISprintrProject>();
        }

        public ReadOnlyList<ISprintrProject> Projects
        {
            get
            {
                // Taken so a read never sees the list halfway through the Clear and AddRange in
                // GetProjects.
                lock (projectsUpdateLock)
                {
                    return EnumerableUtil.ReadOnly(projects);
                }
            }
        }

        IReadOnlyList<Api.ISprintrProject> Api.ISprintrProjectManager.Projects => Projects;

        /// <summary>
        /// The portal answers only a signed-in user.
        /// </summary>
        public bool IsSprintrServiceAvailable => signInManager.IsUserSignedIn;

        /// <summary>
        /// The portal call of this connector takes no template or repository type: the app is
        /// created with an empty summary and the template tags of the metadata.
        /// </summary>
        Api.ISprintrProject Api.ISprintrProjectManager.CreateProject(string projectName, string templateId, Api.RepositoryType repositoryType, IEnumerable<KeyValuePair<string, string>> metadata) =>
            CreateProject(projectName, string.Empty, metadata);

        Api.ISprintrProject Api.ISprintrProjectManager.GetSprintrProject(string projectFilePath) => GetSprintrProject(projectFilePath);

        Api.ISprintrProject Api.ISprintrProjectManager.GetSprintrProject(Uri repositoryRootUrl) => GetSprintrProject(repositoryRootUrl);

        public void AddProject(ISprintrProject newProject)
        {
            lock (projectsUpdateLock)
            {
                projects.Add(newProject);

                // Keeps the list in ordinal name order after each insert; for example "Zeta" sorts
                // before "alpha" because uppercase letters have lower code points. Only this path
                // sorts, and GetProjects keeps the order it receives.
                projects.Sort((x, y) =>
                    string.Compare(x.Name, y.Name, StringComparison.Ordinal));
            }

            // Raised after the lock is released, so handler code never runs while the lock is
            // held.
            RaiseProjectsChanged();
        }

        private void RaiseProjectsChanged()
        {
            ProjectsChanged?.Invoke();
        }

        private void OnUserSignedIn()
        {
            // RefreshProjectsAsync checks sign-in again and throws if the user is no longer signed
            // in; no onError callback is passed.
            RefreshProjectsAsync();
        }

        private void OnUserSignedOut()
        {
            lock (projectsUpdateLock)
            {
                // After this, Projects stays empty until the next sign-in refresh fills it.
                projects.Clear();
            }

            RaiseProjectsChanged();
        }

        private ModelerIntegrationPortTypeClient GetSprintrService()
        {
            // A new client for each call; the endpoint configuration name is "Sprintr" followed by
            // the DTAP environment name, so each environment needs its own entry.
            return new ModelerIntegrationPortTypeClient("Sprintr" + environmentProvider.DtapEnvironment);
        }

        public void RefreshProjects()
        {
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("User is not signed in.");
            }

            // The finally raises ProjectsChanged even when GetProjects throws, so listeners
            // re-read the cache, which a failed fetch leaves unchanged.
            try
            {
                GetProjects();
            }
            finally
            {
                RaiseProjectsChanged();
            }
        }

        public void RefreshProjectsAsync(Action<Exception> onError = null)
        {
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("User is not signed in.");
            }

            // GetProjects is the background work and RaiseProjectsChanged the onMainCallback. The
            // sign-in check above runs synchronously and throws to the caller, not to onError.
            Action background = GetProjects;
            Action main = RaiseProjectsChanged;
            BackgroundUtil.Do(background, onError: onError, onMainCallback: main);
        }

        private void GetProjects()
        {
            // This local shadows the field; the field is reached as this.projects below.
            IEnumerable<SprintrProject> projects = new List<SprintrProject>();
            lock (sprintrConnectorLock)
            {
                try
                {
                    // Team server Git support decides the source: when it is off, the portal V4
                    // list is used and every project is marked SVN; when it is on, the team server
                    // repository service is asked instead.
                    if (!GitSupportExtensions.TeamServerGitSupportEnabled(marketRestrictions, this.optionProvider))
                    {
                        projects = GetProjectsV4();
                    }
                    else
                    {
                        IEnumerable<SprintrProject> sprintrProjects = teamServerRepositoryService.GetSprintrProjects();
                        projects = sprintrProjects;
                    }
                }
                catch (Exception e)
                {
                    // HandleSprintrException always throws, so on failure control never reaches
                    // the block below and the cache keeps its old contents.
                    HandleSprintrException(e, "retrieving sprintr projects");
                }
            }

            // The V4 result is a deferred LINQ query, so its SprintrProject objects are built here
            // inside AddRange, while this lock is held.
            lock (projectsUpdateLock)
            {
                this.projects.Clear();
                this.projects.AddRange(projects);
            }
        }

        public Result<Sprint> GetCurrentSprint(string projectID)
        {
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("User is not signed in.");
            }

            // Any portal or mapping error lands in the catch below. This includes an unknown story
            // type, points value or state, or a story whose parent is not listed earlier, and each
            // comes back as a failed Result that carries the exception.
            try
            {
                return BuildSprintV4(projectID);
            }
            catch (Exception e)
            {
                LoggerUtil.ErrorException(logger, "Error while retrieving sprintr stories.", e);
                return Result.Failure<Sprint>("An error occurred while retrieving your current sprint.").WithException(e);
            }
        }

        public Result SetStoryStatus(string projectID, long storyNr, StoryStatus status)
        {
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("User is not signed in.");
            }

            try
            {
                // An unsupported status makes ConvertStoryStatusV3 throw
                // ArgumentOutOfRangeException here, which ends in the generic logged failure
                // below.
                SetStoryStatusV3(projectID, storyNr, status);
            }
            catch (Exception e)
            {
                // Portal faults are recognised by message prefix. A missing story gets a friendly
                // message, a rights error is passed through unchanged, and neither of these is
                // logged.
                if (e.Message.StartsWith("Unknown item"))
                {
                    return Result.Failure("We can't find the selected story. Either it has been deleted in the Developer Portal or it is hosted elsewhere.");
                }

                if (e.Message.StartsWith("You have no access rights to update the story status"))
                {
                    return Result.Failure(e.Message);
                }

                LoggerUtil.ErrorException(logger, "Error while changing the story status.", e);
                return Result.Failure("An error occurred while changing the status of a story.").WithException(e);
            }

            return Result.Success();
        }

        public ISprintrProject CreateProject(string projectName, string projectSummary, IEnumerable<KeyValuePair<string, string>> metadata)
        {
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("User is not signed in.");
            }
            
            try
            {
                // Unlike AddProject, this does not put the new project into the cache and raises
                // no event; SprintrProjectCreator adds it afterwards.
                return CreateSprintrProjectV4(projectName, projectSummary, metadata);
            }
            catch (Exception e)
            {
                HandleSprintrException(e, "creating sprintr project");
            }

            return null;
        }

        private static void HandleSprintrException(Exception e, string actionDescription)
        {
            // Only a FaultException carries a code, so any other exception yields null here and
            // takes the general error path. For example, a fault whose code name is "401" becomes
            // SprintrAuthenticationException and is logged at Info level rather than as an error.
            string exceptionName = (e as System.ServiceModel.FaultException)?.Code.Name;
            if (exceptionName == NO_SPRINTR_ACCESS_CODE)
            {
                string authenticationExceptionMessage = $"Authentication failed while {actionDescription}.";
                LoggerUtil.Info(logger, authenticationExceptionMessage);
                throw new SprintrAuthenticationException(authenticationExceptionMessage, e);
            }

            string defaultExceptionMessage = $"Error while {actionDescription}.";
            LoggerUtil.ErrorException(logger, defaultExceptionMessage, e);
            throw new SprintrConnectorException(defaultExceptionMessage, e);
        }

        public bool IsSprintrProject(string projectFilePath)
        {
            // True when any info provider finds a non-empty ID for the file's folder; unlike
            // GetSprintrProject, this does not consult the cached list.
            return !string.IsNullOrEmpty(GetSprintrProjectID(projectFilePath));
        }

        public bool IsZenranixHostedProject(Uri repositoryRootUrl)
        {
            lock (sprintrConnectorLock)
            {
                ISprintrProject sprintrProject = GetSprintrProject(repositoryRootUrl);
                // For projects from the V4 list, ExternalTeamServer holds the portal's
                // UseAltSvnLocation flag, so such a project with that flag set counts as not
                // hosted.
                return sprintrProject != null && !sprintrProject.ExternalTeamServer;
            }
        }

        public ISprintrProject GetSprintrProject(string projectFilePath)
        {
            string sprintrProjectID = GetSprintrProjectID(projectFilePath);
            if (string.IsNullOrEmpty(sprintrProjectID))
            {
                return null;
            }

            // A folder that has an ID but whose project is not cached, for example before the
            // sign-in refresh finishes, still gives null.
            return Projects.FirstOrDefault(sp => sp.ProjectID == sprintrProjectID);
        }

        public ISprintrProject GetSprintrProject(Uri repositoryRootUrl)
        {
            // Returns the first cached project whose team server location lies under the given
            // root. SprintrProject always ends that location with a slash, so a root equal to the
            // location also matches.
            return Projects.FirstOrDefault(p => repositoryRootUrl.IsBaseOf(new Uri(p.TeamServerLocation)));
        }

        public string GetSprintrProjectID(string projectFilePath)
        {           
            if (string.IsNullOrEmpty(projectFilePath))
            {
                return null;
            }
            // For example, a bare file name such as "App.mpr" has an empty directory name, so the
            // method returns null without asking the providers.
            string projectDirectoryPath = Path.GetDirectoryName(projectFilePath);
            if (string.IsNullOrEmpty(projectDirectoryPath))
            {
                return null;
            }

            // Providers are asked in their injected order and the first successful result wins; a
            // failed result falls through to the next provider.
            foreach (ISprintrProjectInfoProvider sprintrProjectInfoProvider in this.sprintrProjectInfoProviders)
            {
                Result<SprintrProjectInfo> result = sprintrProjectInfoProvider.TryGetInfo(projectDirectoryPath);
                if (result.Successful)
                {
                    return result.Value.SprintrProjectID;
                }
            }

            return null;
        }

        private IEnumerable<IFeature> ParseFeatureFlags(IEnumerable<SprintrFeatureFlag> sprintrFeatureFlags)
        {
            foreach (SprintrFeatureFlag featureFlag in sprintrFeatureFlags)
            {
                // Names must match exactly and case-sensitively, and a flag with no parser is
                // dropped. Because this is an iterator, parsing runs again every time the result
                // is enumerated, for example on each GetFeature call.
                ISprintrFeatureParser featureParser = featureParsers.FirstOrDefault(parser => string.Equals(parser.FeatureName, featureFlag.Name));
                if (featureParser != null)
                {
                    yield return featureParser.Parse(featureFlag);
                }
            }
        }

        #region SprintrV4
        private IEnumerable<SprintrProject> GetProjectsV4()
        {
            // The user's name and access token travel in the request body next to the service
            // authentication.
            GetProjectsV4ResponseProjects[] response = GetSprintrService().GetProjectsV4(authentication, new GetProjectsV4
            {
                Username = signInManager.RetrieveUserName().ValueOrDefault<string>(),
                Password = signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString(),
                ModelerVersion = modelerVersionProvider.GetNumericVersion().ToString()
            });

            // Projects without team server support are dropped. Each remaining project is marked
            // SVN, and its UseAltSvnLocation flag becomes ExternalTeamServer.
            return response
                .Where(p => p.TeamServerEnabled)
                .Select(p => new SprintrProject(p.AppId, p.Name, p.TeamServerLocation, p.Base64Thumbnail, p.UseAltSvnLocation, ParseFeatureFlags(p.ProjectView_FeatureFlagView.Select(SprintrFeatureFlag.Create)), p.DeploymentURL, VersionControlSystem.Svn));
        }

        private void SetStoryStatusV3(string projectID, long storyNr, StoryStatus status)
        {
            GetSprintrService().SetStoryStatusV3(authentication, new SetStoryStatusV3
            {
                ProjectID = projectID,
                StoryNr = storyNr,
                Status = ConvertStoryStatusV3(status),
                Username = signInManager.RetrieveUserName().ValueOrDefault<string>(),
                Password = signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString(),
                ModelerVersion = modelerVersionProvider.GetNumericVersion().ToString()
            });
        }

        private ISprintrProject CreateSprintrProjectV4(string projectName, string projectSummary, IEnumerable<KeyValuePair<string, string>> metadata)
        {
            // The summary is sent as given, and each metadata key/value pair becomes one template
            // tag.
            CreateNewProjectV4ResponseProjectView createNewProjectResponse = GetSprintrService().CreateNewProjectV4(authentication, new CreateNewProjectV4
            {
                CreateNewAppRequest = new CreateNewProjectV4CreateNewAppRequest
                {
                    Username = signInManager.RetrieveUserName().ValueOrDefault<string>(),
                    Password = signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString(),
                    Name = projectName,
                    Summary = projectSummary,
                    ModelerVersion = modelerVersionProvider.GetNumericVersion().ToString(),
                    TemplateTags = metadata.Select(pair => new CreateNewProjectV4CreateNewAppRequestTemplateTag { Name = pair.Key, Value = pair.Value }).ToArray()
                }
            }).ProjectView;

            // The created project must have team server support and an absolute location.
            // Otherwise this exception reaches CreateProject's catch and leaves as a
            // SprintrConnectorException.
            if (!createNewProjectResponse.TeamServerEnabled ||
                !Uri.IsWellFormedUriString(createNewProjectResponse.TeamServerLocation, UriKind.Absolute))
            {
                throw new InvalidOperationException("Invalid Team Server URL.");
            }

            // The check above applies to the portal's location even when market settings then
            // replace it.
            var (teamServerLocation, versionControlSystem) = ResolveMarketVersionControlSettings(createNewProjectResponse);

            return new SprintrProject(
                createNewProjectResponse.AppId,
                createNewProjectResponse.Name,
                teamServerLocation,
                createNewProjectResponse.Base64Thumbnail,
                createNewProjectResponse.UseAltSvnLocation,
                ParseFeatureFlags(createNewProjectResponse.FeatureFlags.Select(SprintrFeatureFlag.Create)),
                createNewProjectResponse.DeploymentURL,
                versionControlSystem);
        }
        
        private (string location, VersionControlSystem vcs) ResolveMarketVersionControlSettings(
            CreateNewProjectV4ResponseProjectView createNewProjectResponse)
        {
            if (marketRestrictions.TeamServerSubversionDisabled)
            {
                return ("zenranix-git://api/" + createNewProjectResponse.AppId, VersionControlSystem.Git);
            }

            return (createNewProjectResponse.TeamServerLocation, VersionControlSystem.Svn);
        }

        private Result<Sprint> BuildSprintV4(string projectID)
        {
            // Faults from this call and from the mapping below escape to GetCurrentSprint, which
            // turns them into a failed Result.
            GetStoriesV4ResponseItems[] response = GetSprintrService().GetStoriesV4(authentication, new GetStoriesV4
            {
                Username = signInManager.RetrieveUserName().ValueOrDefault<string>(),
                Password = signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString(),
                ProjectID = projectID,
                ModelerVersion = modelerVersionProvider.GetNumericVersion().ToString()
            });
            return Result.Success(BuildSprintV4(response));
        }

        private static SetStoryStatusV3Status ConvertStoryStatusV3(StoryStatus status)
        {
            switch (status)
            {
                case StoryStatus.Closed:
                    return SetStoryStatusV3Status.Closed;

                case StoryStatus.Development:
                    return SetStoryStatusV3Status.Development;

                case StoryStatus.Archived:
                    return SetStoryStatusV3Status.Archived;
                default:
                    throw new ArgumentOutOfRangeException(nameof(status));
            }
        }

        private static Sprint BuildSprintV4(GetStoriesV4ResponseItems[] response)
        {
            // An empty response means there is no current sprint.
            if (response.Length == 0)
            {
                return Sprint.NO_SPRINT;
            }

            var items = new Dictionary<long, SprintrItem>();
            // The first item is taken as the sprint itself, and every later item as a story.
            var sprint = new Sprint(response[0].Nr, response[0].Caption, response[0].PlanningItem_Milestone.PlanningItem.EndDate);
            items.Add(sprint.ID, sprint);
            // Items are keyed by ID as they are added, and each later item looks up its parent by
            // Nr, so a parent must appear earlier in the array. An unknown parent throws
            // KeyNotFoundException and a repeated key throws ArgumentException.
            for (int i = 1; i < response.Length; i++)
            {
                GetStoriesV4ResponseItems item = response[i];
                var issue_item = item.Issue_Item?.Issue;
                // A story without a linked issue gets an empty document name and id.
                string docName = issue_item == null ? string.Empty : issue_item.DocumentName;
                string docGuid = issue_item == null ? string.Empty : issue_item.DocumentId;
                SprintrItem parent = items[item.parent.Item.Nr];
                var story = new Story(parent, item.Nr, item.Caption, GetStoryTypeV4(item.BL_StoryType), item.BL_Description, GetStoryPointsV4(item.BL_StoryPoints), GetStoryStatusV4(item.BL_State), docName, docGuid);
                parent.AddStory(story);
                items.Add(story.ID, story);
            }

            return sprint;
        }

        private static StoryType GetStoryTypeV4(GetStoriesV4ResponseItemsBL_StoryType storyType)
        {
            switch (storyType)
            {
                case GetStoriesV4ResponseItemsBL_StoryType.Feature:
                    return StoryType.Feature;

                case GetStoriesV4ResponseItemsBL_StoryType.Bug:
                    return StoryType.Bug;

                default:
                    throw new ArgumentOutOfRangeException(nameof(storyType));
            }
        }

        private static int GetStoryPointsV4(GetStoriesV4ResponseItemsBL_StoryPoints points)
        {
            // Maps the portal's fixed point choices to their numbers, for example _13 to 13; any
            // other value throws.
            switch (points)
            {
                case GetStoriesV4ResponseItemsBL_StoryPoints._1:
                    return 1;

                case GetStoriesV4ResponseItemsBL_StoryPoints._2:
                    return 2;

                case GetStoriesV4ResponseItemsBL_StoryPoints._3:
                    return 3;

                case GetStoriesV4ResponseItemsBL_StoryPoints._5:
                    return 5;

                case GetStoriesV4ResponseItemsBL_StoryPoints._8:
                    return 8;

                case GetStoriesV4ResponseItemsBL_StoryPoints._13:
                    return 13;

                case GetStoriesV4ResponseItemsBL_StoryPoints._20:
                    return 20;

                case GetStoriesV4ResponseItemsBL_StoryPoints._40:
                    return 40;

                case GetStoriesV4ResponseItemsBL_StoryPoints._100:
                    return 100;

                default:
                    throw new ArgumentOutOfRangeException(nameof(points));
            }
        }

        private static StoryStatus GetStoryStatusV4(GetStoriesV4ResponseItemsBL_State state)
        {
            switch (state)
            {
                // The portal's Active state maps to the modeler's Development status, matching the
                // Development-to-Development mapping in ConvertStoryStatusV3.
                case GetStoriesV4ResponseItemsBL_State.Active:
                    return StoryStatus.Development;

                case GetStoriesV4ResponseItemsBL_State.Archived:
                    return StoryStatus.Archived;

                case GetStoriesV4ResponseItemsBL_State.Closed:
                    return StoryStatus.Closed;

                default:
                    throw new ArgumentOutOfRangeException(nameof(state));
            }
        }
        #endregion
    }
}
