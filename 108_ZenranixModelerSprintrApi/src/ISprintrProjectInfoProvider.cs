/*
 * Contract for looking up project info either from a local project directory or from a project id,
 * with each lookup wrapped in a Result.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr.Api
{
    [RegisterAll]
    public interface ISprintrProjectInfoProvider
    {
        Result<SprintrProjectInfo> TryGetInfoFromDirectory(string projectDirectory);
        Result<SprintrProjectInfo> TryGetInfoFromId(string sprintrProjectId);
    }
}
