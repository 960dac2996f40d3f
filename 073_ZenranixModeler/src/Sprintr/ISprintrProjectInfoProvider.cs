using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Operations.Results;

namespace Zenranix.Modeler.Sprintr
{
    /// <summary>
    /// Sprintr project information provider interface.
    /// </summary>
    [RegisterAll]
    public interface ISprintrProjectInfoProvider
    {
        /// <summary>
        /// Tries to get Sprintr project information for the given project.
        /// </summary>
        /// <param name="projectDirectory">Project directory.</param>
        /// <returns>Result that has sprintr project information or failure if operation is not successful</returns>
        Result<SprintrProjectInfo> TryGetInfo(string projectDirectory);
    }
}
