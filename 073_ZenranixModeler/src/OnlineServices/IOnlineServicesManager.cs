/*
 * Answers whether a project or a path is under version control, and whether a project is a Sprintr
 * project.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.OnlineServices
{
    public interface IOnlineServicesManager
    {
        bool IsVersionControlled([NotNull]Core.IProject project);
        bool IsVersionControlled([NotNull]string path);
        bool IsSprintrProject(IProject project);
    }
}
