/*
 * Picks a unique project directory and validates directories and paths, reporting outcomes as
 * Result.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Helpers
{
    public interface IProjectDirectoryHelper
    {
        string GetUniqueProjectDirectory(string projectsDirectory, string projectName);
        Result ValidateProjectDirectory(string projectDirectory);
        Result IsValidPath(string path);
    }
}
