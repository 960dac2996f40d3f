using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;

// Stand-in for the Developer Portal's "ModelerIntegration" SOAP service proxy (an outside server that
// can't be reached from here): the request and response types the Sprintr connector uses, and a client
// that answers each user with the apps and stories it holds. An app it creates gets a bare Git repository
// in the local folder its setting "SprintrRepositories" names (without the setting it creates none), and
// is listed for its user (its user and name are kept in that repository too, for the repository service
// stand-in beside it); a story status it sets is the one its stories then answer.
namespace Zenranix.Modeler.SprintrConnector.SprintrService
{
    public class authentication
    {
        public string username { get; set; }
        public string password { get; set; }
    }

    public class ModelerIntegrationPortTypeClient
    {
        public ModelerIntegrationPortTypeClient(string endpointConfigurationName)
        {
            EndpointConfigurationName = endpointConfigurationName;
        }

        public string EndpointConfigurationName { get; }

        /// <summary>
        /// The apps the service holds for each user name.
        /// </summary>
        public static IDictionary<string, List<GetProjectsV4ResponseProjects>> ProjectsByUser { get; } = new Dictionary<string, List<GetProjectsV4ResponseProjects>>();

        /// <summary>
        /// The stories the service holds for each app ID.
        /// </summary>
        public static IDictionary<string, List<GetStoriesV4ResponseItems>> StoriesByProject { get; } = new Dictionary<string, List<GetStoriesV4ResponseItems>>();

        public GetProjectsV4ResponseProjects[] GetProjectsV4(authentication authentication, GetProjectsV4 request)
        {
            return request.Username != null && ProjectsByUser.TryGetValue(request.Username, out var projects)
                ? projects.ToArray()
                : new GetProjectsV4ResponseProjects[0];
        }

        public GetStoriesV4ResponseItems[] GetStoriesV4(authentication authentication, GetStoriesV4 request)
        {
            // Only the stories of an app the user holds are answered.
            var holdsApp = request.Username != null && ProjectsByUser.TryGetValue(request.Username, out var projects)
                && projects.Any(project => project.AppId == request.ProjectID);
            return holdsApp && StoriesByProject.TryGetValue(request.ProjectID, out var stories)
                ? stories.ToArray()
                : new GetStoriesV4ResponseItems[0];
        }

        public CreateNewProjectV4Response CreateNewProjectV4(authentication authentication, CreateNewProjectV4 request)
        {
            // Read from the program's configuration file itself, as the IDE's settings provider reads it (under Mono,
            // ConfigurationManager.AppSettings gives a web configuration's once System.Web has read its own).
            var repositories = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["SprintrRepositories"]?.Value;
            var app = request.CreateNewAppRequest;
            if (string.IsNullOrEmpty(repositories) || string.IsNullOrEmpty(app?.Username))
                throw new InvalidOperationException($"The Developer Portal service ({EndpointConfigurationName}) is not available.");

            var appId = Guid.NewGuid().ToString();
            var repository = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, repositories, appId + ".git");
            LibGit2Sharp.Repository.Init(repository, true);
            // The app's user and name are kept in its repository, where the repository service stand-in reads them.
            using (var created = new LibGit2Sharp.Repository(repository))
            {
                created.Config.Set(RepositoryService.UserKey, app.Username);
                created.Config.Set(RepositoryService.NameKey, app.Name);
            }
            var view = new CreateNewProjectV4ResponseProjectView { AppId = appId, Name = app.Name, TeamServerLocation = new Uri(repository).AbsoluteUri, TeamServerEnabled = true };
            lock (ProjectsByUser)
            {
                if (!ProjectsByUser.TryGetValue(app.Username, out var projects))
                    ProjectsByUser[app.Username] = projects = new List<GetProjectsV4ResponseProjects>();
                projects.Add(new GetProjectsV4ResponseProjects { AppId = appId, ProjectID = appId, Name = app.Name, TeamServerLocation = view.TeamServerLocation, TeamServerEnabled = true });
            }
            return new CreateNewProjectV4Response { ProjectView = view };
        }

        public void SetStoryStatusV3(authentication authentication, SetStoryStatusV3 request)
        {
            // As the portal answers: a story of an app the user doesn't hold, or none, is an unknown item.
            var holdsApp = request.Username != null && ProjectsByUser.TryGetValue(request.Username, out var projects)
                && projects.Any(project => project.AppId == request.ProjectID);
            var story = holdsApp && StoriesByProject.TryGetValue(request.ProjectID, out var stories) ? stories.FirstOrDefault(s => s.Nr == request.StoryNr) : null;
            if (story == null)
                throw new InvalidOperationException($"Unknown item: story {request.StoryNr} of app {request.ProjectID}.");
            story.BL_State = request.Status == SetStoryStatusV3Status.Development ? GetStoriesV4ResponseItemsBL_State.Active
                : request.Status == SetStoryStatusV3Status.Closed ? GetStoriesV4ResponseItemsBL_State.Closed : GetStoriesV4ResponseItemsBL_State.Archived;
        }
    }

    public class GetProjectsV4
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ModelerVersion { get; set; }
    }

    public class GetProjectsV4ResponseProjects
    {
        public string AppId { get; set; }
        public string ProjectID { get; set; }
        public string Name { get; set; }
        public string TeamServerLocation { get; set; }
        public string Base64Thumbnail { get; set; }
        public bool UseAltSvnLocation { get; set; }
        public bool TeamServerEnabled { get; set; }
        public string DeploymentURL { get; set; }
        public FeatureFlagView[] ProjectView_FeatureFlagView { get; set; } = new FeatureFlagView[0];
    }

    public class FeatureFlagView
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string ReasonFeatureNotActive { get; set; }
    }

    public class CreateNewProjectV4
    {
        public CreateNewProjectV4CreateNewAppRequest CreateNewAppRequest { get; set; }
    }

    public class CreateNewProjectV4CreateNewAppRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Summary { get; set; }
        public string ModelerVersion { get; set; }
        public CreateNewProjectV4CreateNewAppRequestTemplateTag[] TemplateTags { get; set; }
    }

    public class CreateNewProjectV4CreateNewAppRequestTemplateTag
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class CreateNewProjectV4Response
    {
        public CreateNewProjectV4ResponseProjectView ProjectView { get; set; }
    }

    public class CreateNewProjectV4ResponseProjectView
    {
        public string AppId { get; set; }
        public string Name { get; set; }
        public string TeamServerLocation { get; set; }
        public string Base64Thumbnail { get; set; }
        public bool UseAltSvnLocation { get; set; }
        public bool TeamServerEnabled { get; set; }
        public string DeploymentURL { get; set; }
        public FeatureFlagView[] FeatureFlags { get; set; } = new FeatureFlagView[0];
    }

    public class SetStoryStatusV3
    {
        public string ProjectID { get; set; }
        public long StoryNr { get; set; }
        public SetStoryStatusV3Status Status { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string ModelerVersion { get; set; }
    }

    public enum SetStoryStatusV3Status
    {
        Development,
        Closed,
        Archived
    }

    public class GetStoriesV4
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ProjectID { get; set; }
        public string ModelerVersion { get; set; }
    }

    public class GetStoriesV4ResponseItems
    {
        public long Nr { get; set; }
        public string Caption { get; set; }
        public string BL_Description { get; set; }
        public GetStoriesV4ResponseItemsBL_StoryType BL_StoryType { get; set; }
        public GetStoriesV4ResponseItemsBL_StoryPoints BL_StoryPoints { get; set; }
        public GetStoriesV4ResponseItemsBL_State BL_State { get; set; }
        public GetStoriesV4ResponseItemsPlanningItem_Milestone PlanningItem_Milestone { get; set; }
        public GetStoriesV4ResponseItemsIssue_Item Issue_Item { get; set; }
        public GetStoriesV4ResponseItemsParent parent { get; set; }
    }

    public class GetStoriesV4ResponseItemsPlanningItem_Milestone
    {
        public GetStoriesV4ResponseItemsPlanningItem PlanningItem { get; set; }
    }

    public class GetStoriesV4ResponseItemsPlanningItem
    {
        public DateTime EndDate { get; set; }
    }

    public class GetStoriesV4ResponseItemsIssue_Item
    {
        public GetStoriesV4ResponseItemsIssue Issue { get; set; }
    }

    public class GetStoriesV4ResponseItemsIssue
    {
        public string DocumentName { get; set; }
        public string DocumentId { get; set; }
    }

    public class GetStoriesV4ResponseItemsParent
    {
        public GetStoriesV4ResponseItemsParentItem Item { get; set; }
    }

    public class GetStoriesV4ResponseItemsParentItem
    {
        public long Nr { get; set; }
    }

    public enum GetStoriesV4ResponseItemsBL_StoryType
    {
        Feature,
        Bug
    }

    public enum GetStoriesV4ResponseItemsBL_StoryPoints
    {
        _1,
        _2,
        _3,
        _5,
        _8,
        _13,
        _20,
        _40,
        _100
    }

    public enum GetStoriesV4ResponseItemsBL_State
    {
        Active,
        Closed,
        Archived
    }
}
