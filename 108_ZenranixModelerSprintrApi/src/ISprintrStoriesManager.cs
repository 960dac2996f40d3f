/*
 * Contract for reading and changing a project's stories, statuses and tasks through asynchronous
 * calls whose outcomes are wrapped in Result, with a synchronous ClearCache beside them; stories,
 * statuses and tasks are exposed as read-only interfaces.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr.Api
{
    public interface ISprintrStoriesManager
    {
        Task<Result<IEnumerable<IStatus>>> GetStatusesAsync(string sprintrProjectId);
        Task<Result<IEnumerable<IStory>>> GetStoriesAsync(string sprintrProjectId);
        void ClearCache();
        /// <summary>
        /// Setting a story status yields Result&lt;bool&gt;, while setting a task's done flag
        /// yields a plain Result with no value.
        /// </summary>
        Task<Result<bool>> SetStoryStatusAsync(string projectId, IStory story, IStatus status);
        Task<Result> SetTaskStatusAsync(string projectId, ITask task, bool done);
    }

    public interface IStory
    {
        string Id { get; }
        string Key { get; }
        string Title { get; }
        string Description { get; }
        string Type { get; }
        string StatusId { get; }
        int StoryPoints { get; }
        IEnumerable<ITask> Tasks { get; }
    }

    public interface IStatus
    {
        string Id { get; }
        string Name { get; }
    }

    public interface ITask
    {
        string Id { get; }
        string Title { get; }
        bool Done { get; }
    }
}
