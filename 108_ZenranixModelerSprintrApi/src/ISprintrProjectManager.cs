/*
 * Contract for the central project registry: it exposes the current project list and service
 * availability, raises ProjectsChanged, creates projects, and resolves a project or its ID from a
 * local project file path or a repository root URL.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.Sprintr.Api
{
    public interface ISprintrProjectManager
    {
        event Action ProjectsChanged;

        IReadOnlyList<ISprintrProject> Projects { get; }

        bool IsSprintrServiceAvailable { get; }

        void RefreshProjects();

        /// <summary>
        /// Metadata is a sequence of pairs rather than a dictionary, so its type does not rule out
        /// duplicate keys.
        /// </summary>
        ISprintrProject CreateProject(string projectName, string templateId, RepositoryType repositoryType, IEnumerable<KeyValuePair<string, string>> metadata);

        bool IsSprintrProject(string projectFilePath);
        bool IsZenranixHostedProject(Uri repositoryRootUrl);

        /// <summary>
        /// Both lookups are marked CanBeNull, so callers must handle a null project.
        /// </summary>
        [CanBeNull] ISprintrProject GetSprintrProject(string projectFilePath);
        [CanBeNull] ISprintrProject GetSprintrProject(Uri repositoryRootUrl);

        [CanBeNull] string GetSprintrProjectID(string projectFilePath);
    }
}
