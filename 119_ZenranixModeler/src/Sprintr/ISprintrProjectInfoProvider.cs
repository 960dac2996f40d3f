/*
 * Reads Sprintr project information for a project directory and wraps it in a Result, which can
 * carry a failure.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Operations.Results;

namespace Zenranix.Modeler.Sprintr
{
    [RegisterAll]
    public interface ISprintrProjectInfoProvider
    {
        Result<SprintrProjectInfo> TryGetInfo(string projectDirectory);
    }
}
