/*
 * Answers two questions about a project by delegating to injected managers: whether it is linked
 * to an online project, and whether its file is under a supported version control system. Both
 * checks go through the project's file path.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.OnlineServices
{
    [Service]
    public class OnlineServicesManager : IOnlineServicesManager
    {
        private readonly IVersionControlManager versionControlManager;

        private readonly ISprintrProjectManager sprintrProjectManager;

        public OnlineServicesManager(
            IVersionControlManager versionControlManager, ISprintrProjectManager sprintrProjectManager)
        {
            this.versionControlManager = versionControlManager;
            this.sprintrProjectManager = sprintrProjectManager;
        }

        public bool IsSprintrProject(Core.IProject project)
        {
            // A null project passes a null path on to the manager instead of failing here.
            return sprintrProjectManager.IsSprintrProject(project?.FilePath);
        }

        public bool IsVersionControlled(Core.IProject project)
        {
            // Reads FilePath directly, so it needs a non-null project.
            return IsVersionControlled(project.FilePath);
        }

        public bool IsVersionControlled(string path)
        {
            // Being versioned is not enough; the same manager must also report the system as
            // supported.
            return versionControlManager.GetProjectVersioningInfo(path).IsVersionedAndSupported(versionControlManager);
        }
    }
}
