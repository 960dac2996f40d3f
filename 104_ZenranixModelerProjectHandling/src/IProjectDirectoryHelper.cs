/*
 * Picks a unique project directory under a projects directory, and validates directories and paths
 * as Results.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling
{
    public interface IProjectDirectoryHelper
    {
        string GetUniqueProjectDirectory(string projectsDirectory, string projectName);
        Result ValidateProjectDirectory(string projectDirectory);
        Result IsValidPath(string path);
    }
}
