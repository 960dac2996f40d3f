/*
 * Answers version-control questions for a project or a path, both annotated NotNull, and whether a
 * project is a Sprintr project.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.OnlineServices
{
    public interface IOnlineServicesManager
    {
        bool IsVersionControlled([NotNull] IProject project);

        bool IsVersionControlled( [NotNull] string path);

        bool IsSprintrProject(IProject project);
    }
}
