/*
 * Connects the modeler to the Sprintr web service. It keeps an in-memory list of the signed-in
 * user's Team Server-enabled projects, loads the current sprint's story tree, changes story status
 * and creates projects. GetProjects fills the list, either in the background on sign-in or
 * synchronously through RefreshProjects, and sign-out empties it; each of these paths ends by
 * raising ProjectsChanged. Every service call builds a fresh client and sends the service
 * credentials plus the user's name, access token and numeric modeler version. Failures are logged
 * and then either turned into failed Results or rethrown as Sprintr exceptions by
 * HandleSprintrException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.ServiceModel;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.SprintrConnector.Features;
using Zenranix.Modeler.SprintrConnector.SprintrService;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Operations.Results;
using Story = Zenranix.Modeler.SprintrConnector.Story;

namespace Zenranix.Modeler.Sprintr
{
	[Zenranix.Modeler.Utility.Service]
	public class SprintrConnector : ISprintrConnector
	{
		/// <summary>
		/// Fault code name that HandleSprintrException treats as an authentication failure rather
		/// than a general service error.
		/// </summary>
		private const string NO_SPRINTR_ACCESS_CODE = "401";

		/// <summary>
		/// Held while GetProjects replaces the project list and while IsSprintrProject(Uri)
		/// searches it.
		/// </summary>
		private readonly object sprintrConnectorLock = new object();
		private readonly ISignInManager signInManager;
		private readonly IEnvironmentProvider environmentProvider;
		private readonly IModelerVersionProvider modelerVersionProvider;
		/// <summary>
		/// Matched by FeatureName against each feature flag the service returns; flags with no
		/// matching parser are dropped in ParseFeatureFlags.
		/// </summary>
		private readonly IEnumerable<ISprintrFeatureParser> featureParsers;
		/// <summary>
		/// Asked in order for a project directory's info; the first successful answer supplies the
		/// Sprintr project ID.
		/// </summary>
		private readonly IEnumerable<ISprintrProjectInfoProvider> sprintrProjectInfoProviders;

		/// <summary>
		/// Service-level credentials passed as the first argument of every service call, separate
		/// from the user's own name and token sent inside each request.
		/// </summary>
		private readonly authentication authentication;
		/// <summary>
		/// Cached projects of the signed-in user; GetProjects replaces it, AddProject extends it,
		/// and sign-out or a failed refresh empties it.
		/// </summary>
		private readonly List<ISprintrProject> projects;

		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		public event Action ProjectsChanged;

		public SprintrConnector(
			ISignInManager signInManager,
			IEnvironmentProvider environmentProvider,
			IModelerVersionProvider modelerVersionProvider,
			IEnumerable<ISprintrFeatureParser> featureParsers,
			IEnumerable<ISprintrProjectInfoProvider> sprintrProjectInfoProviders)
		{
			this.signInManager = signInManager;
			this.environmentProvider = environmentProvider;
			this.modelerVersionProvider = modelerVersionProvider;
			this.featureParsers = featureParsers;
			this.sprintrProjectInfoProviders = sprintrProjectInfoProviders;
			// Sign-in starts a background refresh and sign-out clears the cache, so the list
			// follows the user's session without callers polling.
			signInManager.UserSignedIn += OnUserSignedIn;
			signInManager.UserSignedOut += OnUserSignedOut;

			authentication = new authentication()
			{
				username = "modeler",
				password = "<SPRINTR_SERVICE_PASSWORD>"
			};
			projects = new List<ISprintrProject>();
		}

		public ReadOnlyList<ISprintrProject> Projects
		{
			get { return projects.ReadOnly(); }
		}

		public void AddProject(ISprintrProject newProject)
		{
			projects.Add(newProject);
			// Keeps the list ordered by name using an ordinal, case-sensitive comparison, so
			// "Zeta" sorts before "alpha".
			projects.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.Ordinal));
			this.RaiseProjectsChanged();
		}

		private void OnUserSignedIn()
		{
			this.RefreshProjectsAsync();
		}

		private void OnUserSignedOut()
		{
			projects.Clear();
			this.RaiseProjectsChanged();
		}

		private ModelerIntegrationPortTypeClient GetSprintrService()
		{
			// A new client is created for every call. The endpoint configuration name is "Sprintr"
			// followed by the environment, so an environment of "Test" selects "SprintrTest".
			return new ModelerIntegrationPortTypeClient("Sprintr" + environmentProvider.DtapEnvironment);
		}

		/// <summary>
		/// Synchronous refresh: throws InvalidOperationException when nobody is signed in, and lets
		/// a wrapped service exception from GetProjects propagate to the caller.
		/// </summary>
		public void RefreshProjects()
		{
			if (!signInManager.IsUserSignedIn)
				throw new InvalidOperationException(@"User is not signed in.");
			try
			{
				GetProjects();
			}
			finally
			{
				// Raised even when GetProjects throws, because a failed refresh has already
				// cleared the list and listeners must see that.
				this.RaiseProjectsChanged();
			}
		}

		private void RefreshProjectsAsync()
		{
			if (!signInManager.IsUserSignedIn)
				throw new InvalidOperationException(@"User is not signed in.");
			// GetProjects runs through BackgroundUtil, with RaiseProjectsChanged passed as the
			// final callback so listeners learn about the new list.
			BackgroundUtil.Do(
				GetProjects,
				null,
				null,
				RaiseProjectsChanged);
		}

		private void GetProjects()
		{
			lock (sprintrConnectorLock)
			{
				try
				{
					// The result is a lazy query, so the filtering, mapping and feature-flag
					// parsing actually run inside AddRange, after Clear. A failure there is caught
					// below and leaves the list empty.
					var newProjectsVersionFour = GetProjectsV4();
					projects.Clear();
					projects.AddRange(newProjectsVersionFour);
				}
				catch (Exception exception)
				{
					projects.Clear();
					// Always throws, either SprintrAuthenticationException or
					// SprintrConnectorException, so callers of GetProjects see the failure after
					// the list has been emptied.
					HandleSprintrException(exception, "retrieving sprintr projects");
				}
			}
		}

		private IEnumerable<SprintrProject> GetProjectsV4()
		{
			var response = GetSprintrService().GetProjectsV4(authentication, new GetProjectsV4
			{
				Username = signInManager.RetrieveUserName().ValueOrDefault(),
				Password = signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString(),
				ModelerVersion = modelerVersionProvider.GetNumericVersion().ToString()
			});

			// Projects without Team Server enabled are skipped. The service's UseAltSvnLocation
			// flag becomes the project's ExternalTeamServer value.
			return response
				.Where(p => p.TeamServerEnabled)
				.Select(p => new SprintrProject(
					p.AppId,
					p.Name,
					p.TeamServerLocation,
					p.Base64Thumbnail,
					p.UseAltSvnLocation,
					ParseFeatureFlags(p.ProjectView_FeatureFlagView.Select(SprintrFeatureFlag.Create)),
					p.DeploymentURL));
		}

		private void RaiseProjectsChanged()
		{
			if (ProjectsChanged != null)
				ProjectsChanged();
		}

		public Result<Sprint> GetCurrentSprint(string projectID)
		{
			if (!signInManager.IsUserSignedIn)
				throw new InvalidOperationException(@"User is not signed in.");

			try
			{
				return BuildSprintV4(projectID);
			}
			catch (Exception e)
			{
				// Every failure becomes a failed Result instead of an exception. This includes an
				// unknown story type, point value or state, and a story whose parent is missing.
				logger.ErrorException("Error while retrieving sprintr stories.", e);
				return
					Result.Failure<Sprint>("An error occurred while retrieving your current sprint.").WithException(e);
			}
		}

		public Result SetStoryStatus(string projectID, long storyNr, StoryStatus status)
		{
			if (!signInManager.IsUserSignedIn)
				throw new InvalidOperationException(@"User is not signed in.");
			try
			{
				SetStoryStatusV3(projectID, storyNr, status);
			}
			catch (Exception ex)
			{
				// Errors are told apart by the service's message prefix. A deleted story maps to
				// CE0670, and a rights error is shown to the user unchanged without logging.
				// Anything else is logged and maps to CE0671.
				if (ex.Message.StartsWith("Unknown item"))
					return Result.Failure(ProblemDescriptions.CE0670__STORY_COULD_NOT_BE_UPDATED_BECAUSE_IT_DELETED);

				if (ex.Message.StartsWith("You have no access rights to update the story status"))
					return Result.Failure(ex.Message);

				logger.ErrorException("Error while changing the story status.", ex);
				return
					Result.Failure(ProblemDescriptions.CE0671__ERROR_OCCURRED_WHILE_CHANGING_STATUS_OF_STORY)
						.WithException(ex);
			}
			return Result.Success();
		}

		private void SetStoryStatusV3(string projectID, long storyNr, StoryStatus status)
		{
			var request = new SetStoryStatusV3
			{
				ProjectID = projectID,
				StoryNr = storyNr,
				Status = ConvertStoryStatusV3(status),
				Username = signInManager.RetrieveUserName().ValueOrDefault(),
				Password = signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString(),
				ModelerVersion = modelerVersionProvider.GetNumericVersion().ToString()
			};
			// Nothing is returned; success is signalled only by the absence of an exception, which
			// SetStoryStatus turns into Result.Success.
			GetSprintrService().SetStoryStatusV3(authentication, request);
		}

		public ISprintrProject CreateProject(
			string projectName,
			string projectSummary,
			IEnumerable<KeyValuePair<string, string>> metadata)
		{
			if (!signInManager.IsUserSignedIn)
				throw new InvalidOperationException(@"User is not signed in.");
			try
			{
				return CreateSprintrProjectV4(projectName, projectSummary, metadata);
			}
			catch (Exception e)
			{
				HandleSprintrException(e, "creating sprintr project");
				return null;
			}
		}

		private ISprintrProject CreateSprintrProjectV4(string projectName, string projectSummary, IEnumerable<KeyValuePair<string, string>> metadata)
		{
			// Sends the name, summary and metadata pairs as template tags (key to Name, value to
			// Value) and keeps only the returned ProjectView. ToArray enumerates the metadata
			// here, inside CreateProject's try.
			var response = GetSprintrService().CreateNewProjectV4(authentication, new CreateNewProjectV4
			{
				CreateNewAppRequest = new CreateNewProjectV4CreateNewAppRequest
				{
					Username = signInManager.RetrieveUserName().ValueOrDefault(),
					Password = signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString(),
					Name = projectName,
					Summary = projectSummary,
					ModelerVersion = modelerVersionProvider.GetNumericVersion().ToString(),
					TemplateTags = metadata.Select(pair => new CreateNewProjectV4CreateNewAppRequestTemplateTag()
					{
						Name = pair.Key,
						Value = pair.Value
					}).ToArray()
				}
			}).ProjectView;
			// A project that cannot serve as a Team Server repository is rejected, and
			// CreateProject wraps this into a SprintrConnectorException.
			if (!response.TeamServerEnabled || !Uri.IsWellFormedUriString(response.TeamServerLocation, UriKind.Absolute))
				throw new InvalidOperationException("Invalid Team Server URL.");

			return new SprintrProject(response.AppId,
				response.Name, response.TeamServerLocation,
				response.Base64Thumbnail,
				response.UseAltSvnLocation,
				ParseFeatureFlags(response.FeatureFlags.Select(SprintrFeatureFlag.Create)),
				response.DeploymentURL);
		}

		private Result<Sprint> BuildSprintV4(string projectID)
		{
			var stories = GetSprintrService().GetStoriesV4(authentication, new GetStoriesV4
			{
				Username = signInManager.RetrieveUserName().ValueOrDefault(),
				Password = signInManager.RetrieveAccessToken().ValueOrDefault().ToUnsecuredString(),
				ProjectID = projectID,
				ModelerVersion = modelerVersionProvider.GetNumericVersion().ToString()
			});
			// The overload taking the response array builds the tree; an empty array yields
			// Sprint.NO_SPRINT.
			return Result.Success(BuildSprintV4(stories));
		}

		private static SetStoryStatusV3Status ConvertStoryStatusV3(StoryStatus status)
		{
			switch (status)
			{
				case StoryStatus.TODO:
					return SetStoryStatusV3Status.TODO;
				case StoryStatus.BUSY:
					return SetStoryStatusV3Status.BUSY;
				case StoryStatus.DONE:
					return SetStoryStatusV3Status.DONE;
				default:
					// Only the three known statuses can be sent; any other value fails before the
					// service is called.
					throw new ArgumentOutOfRangeException(nameof(status));
			}
		}

		/// <summary>
		/// Treats the first item as the sprint and every later item as a story. Each story's
		/// parent, looked up by number, must already have been added.
		/// </summary>
		private static Sprint BuildSprintV4(GetStoriesV4ResponseItems[] response)
		{
			if (response.Length == 0)
				return Sprint.NO_SPRINT;
			var items = new Dictionary<long, SprintrItem>();
			// The sprint's end date comes from its milestone's planning item.
			var currentSprint = new Sprint(response[0].Nr, response[0].Caption, response[0].PlanningItem_Milestone.PlanningItem.EndDate);
			items.Add(currentSprint.ID, currentSprint);
			for (var i = 1; i < response.Length; i++)
			{
				var storyDataItem = response[i];
				// Stories without a linked issue get an empty document name and id instead of
				// null.
				var issueItem = storyDataItem.Issue_Item?.Issue;
				var issueDocumentName = issueItem == null ? string.Empty : issueItem.DocumentName;
				var issueDocumentId = issueItem == null ? string.Empty : issueItem.DocumentId;
				// Parents are looked up by number. For items [10 sprint, 11 with parent 10, 12
				// with parent 11], story 12 is nested under story 11. A parent that appears later
				// or not at all throws KeyNotFoundException, and a repeated number makes
				// Dictionary.Add throw.
				var parent = items[storyDataItem.parent.Item.Nr];
				var story = new Story(
					parent,
					storyDataItem.Nr,
					storyDataItem.Caption,
					GetStoryTypeV4(storyDataItem.BL_StoryType),
					storyDataItem.BL_Description,
					GetStoryPointsV4(storyDataItem.BL_StoryPoints),
					GetStoryStatusV4(storyDataItem.BL_State),
					issueDocumentName,
					issueDocumentId);
				parent.AddStory(story);
				items.Add(story.ID, story);
			}
			return currentSprint;
		}

		private static StoryType GetStoryTypeV4(GetStoriesV4ResponseItemsBL_StoryType storyType)
		{
			switch (storyType)
			{
				case GetStoriesV4ResponseItemsBL_StoryType.Business: return StoryType.Business;
				case GetStoriesV4ResponseItemsBL_StoryType.Functional: return StoryType.Functional;
				default:
					throw new ArgumentOutOfRangeException(nameof(storyType));
			}
		}

		/// <summary>
		/// Maps the service's point enum to the numbers its member names carry; any other value
		/// throws.
		/// </summary>
		private static int GetStoryPointsV4(GetStoriesV4ResponseItemsBL_StoryPoints points)
		{
			switch (points)
			{
				case GetStoriesV4ResponseItemsBL_StoryPoints.item1: return 1;
				case GetStoriesV4ResponseItemsBL_StoryPoints.item2: return 2;
				case GetStoriesV4ResponseItemsBL_StoryPoints.item3: return 3;
				case GetStoriesV4ResponseItemsBL_StoryPoints.item5: return 5;
				case GetStoriesV4ResponseItemsBL_StoryPoints.item8: return 8;
				case GetStoriesV4ResponseItemsBL_StoryPoints.item13: return 13;
				case GetStoriesV4ResponseItemsBL_StoryPoints.item20: return 20;
				case GetStoriesV4ResponseItemsBL_StoryPoints.item40: return 40;
				case GetStoriesV4ResponseItemsBL_StoryPoints.item100: return 100;
				default:
					throw new ArgumentOutOfRangeException(nameof(points));
			}
		}

		private static StoryStatus GetStoryStatusV4(GetStoriesV4ResponseItemsBL_State state)
		{
			switch (state)
			{
				case GetStoriesV4ResponseItemsBL_State.TODO: return StoryStatus.TODO;
				case GetStoriesV4ResponseItemsBL_State.BUSY: return StoryStatus.BUSY;
				case GetStoriesV4ResponseItemsBL_State.DONE: return StoryStatus.DONE;
				default:
					throw new ArgumentOutOfRangeException(nameof(state));
			}
		}

		private static void HandleSprintrException(Exception e, string actionDescription)
		{
			// A FaultException whose code name is 401 is reported as an authentication failure and
			// logged only at Info level. Every other exception is logged as an error.
			if ((e as FaultException)?.Code.Name == NO_SPRINTR_ACCESS_CODE)
			{
				var authenticationWarning = $"Authentication failed while {actionDescription}.";
				logger.Info(authenticationWarning);
				throw new SprintrAuthenticationException(authenticationWarning, e);
			}

			var generalError = $"Error while {actionDescription}.";
			logger.ErrorException(generalError, e);
			throw new SprintrConnectorException(generalError, e);
		}

		public bool IsSprintrProject(string projectFilePath)
		{
			// True when one of the info providers yields a non-empty project ID for the project's
			// directory; the cached project list is not consulted.
			return !string.IsNullOrEmpty(GetSprintrProjectID(projectFilePath));
		}

		public bool IsSprintrProject(Uri repositoryRootUrl)
		{
			lock (sprintrConnectorLock)
			{
				var sprintrProject = GetSprintrProject(repositoryRootUrl);
				// Projects on an external Team Server do not count, even when their repository
				// matches.
				return sprintrProject != null && !sprintrProject.ExternalTeamServer;
			}
		}

		public ISprintrProject GetSprintrProject(string projectFilePath)
		{
			var sprintrProjectID = GetSprintrProjectID(projectFilePath);
			if (string.IsNullOrEmpty(sprintrProjectID))
				return null;

			// Null when the ID is known but the project is not in the current cache, for example
			// before a refresh finishes or after sign-out.
			return projects.FirstOrDefault(sp => sp.ProjectID == sprintrProjectID);
		}

		public ISprintrProject GetSprintrProject(Uri repositoryRootUrl)
		{
			// Matches when the given root URL is a base of the project's repository location,
			// which SprintrProject always stores with a trailing slash.
			return projects.FirstOrDefault(p => repositoryRootUrl.IsBaseOf(new Uri(p.SvnLocation)));
		}

		public string GetSprintrProjectID(string projectFilePath)
		{
			if (string.IsNullOrEmpty(projectFilePath)) return null;
			// A bare file name has no directory part, so GetDirectoryName returns empty and the
			// method returns null.
			string projectDirectory = Path.GetDirectoryName(projectFilePath);
			if (string.IsNullOrEmpty(projectDirectory)) return null;
			foreach (var provider in sprintrProjectInfoProviders)
			{
				var projectInfo = provider.TryGetInfo(projectDirectory);
				// The first provider that succeeds wins; later providers are not asked.
				if (projectInfo.Successful)
					return projectInfo.Value.SprintrProjectID;
			}
			return null;
		}

		private IEnumerable<IFeature> ParseFeatureFlags(IEnumerable<SprintrFeatureFlag> sprintrFeatureFlags)
		{
			foreach (var featureFlag in sprintrFeatureFlags)
			{
				// string.Equals here is ordinal and case-sensitive, and the first parser with a
				// matching name is used. The iterator is lazy, so parsing happens each time the
				// resulting Features are enumerated.
				var featureParser = featureParsers.FirstOrDefault(parser => string.Equals(parser.FeatureName, featureFlag.Name));
				if (featureParser != null)
					yield return featureParser.Parse(featureFlag);
			}
		}
	}
}
