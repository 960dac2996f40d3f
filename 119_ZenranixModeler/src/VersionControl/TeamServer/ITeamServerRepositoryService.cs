/*
 * Declares a service that maps a project id to a Git URL string and lists Sprintr projects
 * read-only.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Sprintr;
using SharpSvn;

namespace Zenranix.Modeler.VersionControl.TeamServer
{
    public interface ITeamServerRepositoryService
    {
        string GetTemporaryGitUrl(string projectId);
        IReadOnlyList<SprintrProject> GetSprintrProjects();
    }
}
