/*
 * Declares what a pro service client offers: constant lookup, project listing and creation, branch
 * listing, story and task status handling, and text translation. Project and branch calls return
 * results directly while the rest return tasks; every story, task and translation call is scoped
 * by a project id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.ProServiceConnector.Branches;
using Zenranix.Modeler.ProServiceConnector.Translator;

namespace Zenranix.Modeler.ProServiceConnector
{
    public interface IProServiceConnector
    {
        Task<string> GetConstant (string key);

        IEnumerable<ISprintrProject> GetProjects();
        ISprintrProject CreateProject(string projectName, string projectSummary, string templateId, RepositoryType repositoryType);
        IReadOnlyList<ISprintrProjectBranch> GetProjectBranches(string projectId);

        Task<IEnumerable<IStory>> GetStoriesAsync(string projectId);

        Task<IEnumerable<IStatus>> GetStoryStatusesAsync(string projectId);

        /// <summary>
        /// Returns a flag inside the task, unlike the task status setter below, which returns a
        /// bare task.
        /// </summary>
        Task<bool> SetStoryStatusAsync(string projectId, IStory story, IStatus status);

        Task SetTaskStatusAsync(string projectId, ITask task, bool done);

        Task<IEnumerable<Language>> GetSupportedLanguagesAsync();

        Task<IEnumerable<Translation>> GetTranslationsAsync(
            string projectId, 
            Language sourceLanguage, 
            Language targetLanguage, 
            IEnumerable<Translation> translations, 
            bool sendAnalytics);
    }
}
