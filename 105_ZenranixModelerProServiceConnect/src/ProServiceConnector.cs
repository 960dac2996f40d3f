/*
 * Wraps the ProService REST API under "/v1" paths for constants, projects, branches, stories with
 * their statuses and tasks, and translation. Each public method follows the same steps: build a
 * request through the injected factory, add query parameters or a Newtonsoft-serialized JSON body,
 * and execute it on a client obtained with one configuration key. It then hands the response to
 * the shared error handler with an operation label and maps the deserialized data onto the public
 * model types. Apart from the logger and factory set in the constructor, no state is kept between
 * calls, so the methods can be called in any order.
 */
using Zenranix.Modeler.ProServiceConnector.Branches;
using Zenranix.Modeler.ProServiceConnector.Projects;
using Zenranix.Modeler.ProServiceConnector.Stories;
using Zenranix.Modeler.ProServiceConnector.Translator;
using Zenranix.Modeler.RepositoryService;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.VersionControl;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Zenranix.Modeler.ProServiceConnector
{
    [Service]
    internal class ProServiceConnector : IProServiceConnector
    {
        /// <summary>
        /// Passed to the factory on every call to select the client this connector talks through.
        /// </summary>
        private const string PRO_SERVICE_CONFIG_KEY = "ProService";
        private readonly ILogger logger;
        private readonly IRestServiceFactory restServiceFactory;

        public ProServiceConnector(ILogManager logManager, IRestServiceFactory restServiceFactory)
        {
            this.restServiceFactory = restServiceFactory;
            logger = logManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Returns the raw response body text, not the deserialized Data, so the caller gets
        /// whatever the endpoint sent for the key.
        /// </summary>
        public async Task<string> GetConstant(string key)
        {
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/constants");
            // nameof ties the query field name to the parameter name, so renaming the parameter
            // renames the field sent to the service.
            request.AddQueryParameter(nameof(key), key);

            RestResponse<string> response = await this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY).ExecuteAsync<string>(request).ConfigureAwait(false);
            RestServiceUtil.HandleErrorResponseStates<ErrorResponse>(response, "ProService/RetrieveConstant", this.logger);

            return response.Content;
        }

        /// <summary>
        /// The request runs here, but the result is a deferred LINQ projection, so project objects
        /// are rebuilt from the response each time it is enumerated.
        /// </summary>
        public IEnumerable<ISprintrProject> GetProjects()
        {
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/projects/");
            RestResponse<GetProjectsResponse> response = this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY).Execute<GetProjectsResponse>(request);
            RestServiceUtil.HandleErrorResponseStates<ErrorResponse>(response, "ProService/GetProjects", this.logger);

            return response.Data.Items.Select(CreateSprintrProject);
        }

        /// <summary>
        /// Sends the name, summary, repository type and template id (nested under AppTemplate) as a
        /// JSON body, then maps the created item the same way listed projects are mapped.
        /// </summary>
        public ISprintrProject CreateProject(string projectName, string projectSummary, string templateId, RepositoryType repositoryType)
        {
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/projects/", Method.POST);

            CreateProjectRequest createProjectRequest = new()
            {
                Name = projectName,
                Summary = projectSummary,
                AppTemplate = new()
                {
                    TemplateId = templateId
                },
                RepositoryType = repositoryType
            };

            request.AddJsonBody(JsonConvert.SerializeObject(createProjectRequest));

            RestResponse<ProjectRepositoryItem> response = this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY).Execute<ProjectRepositoryItem>(request);
            RestServiceUtil.HandleErrorResponseStates<ErrorResponse>(response, "ProService/CreateProject", this.logger);

            return CreateSprintrProject(response.Data);
        }

        /// <summary>
        /// Shared mapping from a service item to the public project, used as a method group by
        /// GetProjects and called directly by CreateProject; ProjectInfo is read without a null
        /// check, so an item lacking it throws.
        /// </summary>
        private static ISprintrProject CreateSprintrProject(ProjectRepositoryItem projectRepositoryItem)
        {
            ProjectRepositoryItem.ProjectInformation projectInformation = projectRepositoryItem.ProjectInfo;
            // The flag is inverted, so a project hosted by Zenranix gets false here.
            return new SprintrProject(projectRepositoryItem.ProjectId,
                projectInformation.Name,
                projectRepositoryItem.Url,
                projectInformation.Base64Thumbnail,
                !projectRepositoryItem.IsZenranixHosted,
                projectInformation.DeploymentURL,
                projectRepositoryItem.Type);
        }

        /// <summary>
        /// Unlike GetProjects, the branch list is materialized with ToList, so the mapping runs
        /// once, inside this call; every item must carry a LatestCommit, whose date, message and
        /// version become the branch data.
        /// </summary>
        public IReadOnlyList<ISprintrProjectBranch> GetProjectBranches(string projectId)
        {
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/projects/branches");
            request.AddQueryParameter(nameof(projectId), projectId);
            RestResponse<GetBranchesResponse> response = this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY).Execute<GetBranchesResponse>(request);
            RestServiceUtil.HandleErrorResponseStates<ErrorResponse>(response, "ProService/GetProjectBranches", this.logger);

            return response.Data.Items.Select(p => new SprintrProjectBranch(p.Name,
                p.LatestCommit.Date,
                p.LatestCommit.Message,
                p.LatestCommit.ZenranixVersion)).ToList();
        }

        /// <summary>
        /// Collects every page of stories before mapping anything, then orders the stories by
        /// SortId and each story's tasks by their own SortId.
        /// </summary>
        public async Task<IEnumerable<IStory>> GetStoriesAsync(string projectId)
        {
            List<GetStoriesResponse.StoryResponse> stories = new();
            // One client and one request are reused for all pages; only the offset parameter
            // changes between iterations.
            Utility.Network.Rest.IRestClient client = this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY);
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/stories");
            request.AddQueryParameter(nameof(projectId), projectId);

            //Do multiple request to consume paging
            int pagingOffset = 0;
            do
            {
                // AddOrUpdateParameter replaces the previous offset instead of adding a second
                // one, which reusing the request depends on.
                request.AddOrUpdateParameter("offset", pagingOffset);

                RestResponse<GetStoriesResponse> response = await client.ExecuteAsync<GetStoriesResponse>(request).ConfigureAwait(false);
                RestServiceUtil.HandleErrorResponseStates<ProjectsServiceErrorResponse>(response, "ProService/GetStories", this.logger);

                // A response without data ends paging and keeps the stories gathered so far.
                if (response.Data == null)
                {
                    break;
                }

                stories.AddRange(response.Data.Items);

                // A short page marks the end. With Limit 50 and 120 stories, requests at offsets
                // 0, 50 and 100 return 50, 50 and 20 items, and the 20 stops the loop; with
                // exactly 100 stories a third request at offset 100 is still made and must come
                // back short to stop it.
                if (response.Data.Items.Count < response.Data.Pagination.Limit)
                {
                    break;
                }

                // The offset advances by the page size the server reports, not by the number of
                // items received.
                pagingOffset += response.Data.Pagination.Limit;
            }
            while (true);

            // The projection is deferred, so Story and task objects are created anew on each
            // enumeration of the returned sequence.
            return stories.OrderBy(s => s.SortId)
                .Select(s => new Story(s.StoryId, s.StoryKey, s.Title, s.Description, s.StoryType, s.StatusId, s.StoryPoints, s.Tasks
                .OrderBy(t => t.SortId).Select(t => new Stories.Task(t.TaskId, t.Title, t.IsDone))));
        }

        /// <summary>
        /// Statuses come back ordered by SortId and reduced to their id and name.
        /// </summary>
        public async Task<IEnumerable<IStatus>> GetStoryStatusesAsync(string projectId)
        {
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/stories/statuses");
            request.AddQueryParameter(nameof(projectId), projectId);

            RestResponse<GetStatusesResponse> response = await this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY).ExecuteAsync<GetStatusesResponse>(request).ConfigureAwait(false);
            RestServiceUtil.HandleErrorResponseStates<ProjectsServiceErrorResponse>(response, "ProService/GetStoryStatuses", this.logger);

            return response.Data.Items.OrderBy(s => s.SortId)
                .Select(s => new Status(s.StatusId, s.StatusName));
        }

        /// <summary>
        /// Returns false only for HTTP 409 Conflict, which is checked before the error handler so a
        /// conflict never reaches it; any other response goes through the handler and then yields
        /// true.
        /// </summary>
        public async Task<bool> SetStoryStatusAsync(string projectId, IStory story, IStatus status)
        {
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/stories", Method.PATCH);
            // The anonymous member names become the JSON body field names, so renaming them
            // changes what the service receives.
            request.AddJsonBody(JsonConvert.SerializeObject(new
            {
                ProjectId = projectId,
                StoryId = story.Id,
                StatusId = status.Id
            }));

            // The response is typed as a status list, but its data is never read here.
            RestResponse<GetStatusesResponse> response = await this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY).ExecuteAsync<GetStatusesResponse>(request).ConfigureAwait(false);

            if (response.StatusCode == HttpStatusCode.Conflict)
            {
                return false;
            }

            RestServiceUtil.HandleErrorResponseStates<ProjectsServiceErrorResponse>(response, "ProService/SetStoryStatus", this.logger);
            return true;
        }

        /// <summary>
        /// Same body pattern as SetStoryStatusAsync without the conflict case: every response goes
        /// to the error handler and nothing is returned.
        /// </summary>
        public async System.Threading.Tasks.Task SetTaskStatusAsync(string projectId, ITask task, bool done)
        {
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/stories/tasks", Method.PATCH);
            request.AddJsonBody(JsonConvert.SerializeObject(new
            {
                ProjectId = projectId,
                TaskId = task.Id,
                IsDone = done
            }));

            RestResponse<GetStatusesResponse> response = await this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY).ExecuteAsync<GetStatusesResponse>(request).ConfigureAwait(false);
            RestServiceUtil.HandleErrorResponseStates<ProjectsServiceErrorResponse>(response, "ProService/SetTaskStatus", this.logger);
        }

        /// <summary>
        /// Languages are sorted by Name with the default string comparison before being copied into
        /// the public Language type.
        /// </summary>
        public async Task<IEnumerable<Language>> GetSupportedLanguagesAsync()
        {
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/translator/supported-languages");

            RestResponse<GetSupportedLanguagesResponse> response = await this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY).ExecuteAsync<GetSupportedLanguagesResponse>(request).ConfigureAwait(false);
            RestServiceUtil.HandleErrorResponseStates<TranslationServiceErrorResponse>(response, "ProService/GetSupportedLanguages", this.logger);

            return response.Data.Languages.OrderBy(s => s.Name)
                .Select(l => new Language
                {
                    Name = l.Name,
                    Code = l.Code
                });
        }

        /// <summary>
        /// Sends all translations in one POST with the project id, the analytics flag and the codes
        /// of both languages; the result keeps the response order and is mapped lazily into new
        /// Translation objects.
        /// </summary>
        public async Task<IEnumerable<Translation>> GetTranslationsAsync(string projectId, Language sourceLanguage, Language targetLanguage, IEnumerable<Translation> translations, bool sendAnalytics)
        {
            RestRequest request = this.restServiceFactory.CreateRequest("/v1/translator/translate-text", Method.POST);
            request.AddJsonBody(JsonConvert.SerializeObject(new
            {
                translations,
                projectId,
                sendAnalytics,
                sourceLanguageCode = sourceLanguage.Code,
                targetLanguageCode = targetLanguage.Code
            }));

            RestResponse<GetTranslationsResponse> response = await this.restServiceFactory.CreateClient(PRO_SERVICE_CONFIG_KEY).ExecuteAsync<GetTranslationsResponse>(request).ConfigureAwait(false);
            RestServiceUtil.HandleErrorResponseStates<TranslationServiceErrorResponse>(response, "ProService/GetTranslations", this.logger);

            return response.Data.Translations
                .Select(t => new Translation
                {
                    ObjectId = t.ObjectId,
                    Text = t.Text
                });
        }
    }
}
