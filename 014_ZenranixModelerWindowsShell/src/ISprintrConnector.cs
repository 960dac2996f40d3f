using System;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.SprintrConnector
{
    /// <summary>
    /// Wrapper around connection to Sprintr. Can be replaced by a dummy implementation.
    /// </summary>
    public interface ISprintrConnector
    {
        /// <summary>
        /// Occurs when the <see cref="Projects"/> collection has changed.
        /// </summary>
        event Action ProjectsChanged;

        /// <summary>
        /// Gets a collection of all the Sprintr projects the configured Sprintr user has access to.
        /// </summary>
        ReadOnlyList<ISprintrProject> Projects { get; }

        void AddProject(ISprintrProject newProject);

        void RefreshProjects();

        void RefreshProjectsAsync(Action<Exception> onError = null);

        Result<Sprint> GetCurrentSprint(string projectID);

        Result SetStoryStatus(string projectID, long storyNr, StoryStatus status);

        ISprintrProject CreateProject(string projectName, string projectSummary, IEnumerable<KeyValuePair<string, string>> metadata);

        bool IsSprintrProject(string projectFilePath);

        bool IsZenranixHostedProject(Uri repositoryRootUrl);

        ISprintrProject GetSprintrProject(string projectFilePath);

        ISprintrProject GetSprintrProject(Uri repositoryRootUrl);

        string GetSprintrProjectID(string projectFilePath);
    }
}
