/*
 * Answers two questions about a project: whether the connector recognises its file path as one of
 * its projects, and whether the version-control manager reports that path as versioned.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.OnlineServices
{
    [Service]
    public class OnlineServicesManager : IOnlineServicesManager
    {
        private readonly Core.VersionControl.IVersionControlManager versionControlManager;

        private readonly SprintrConnector.ISprintrConnector sprintrConnector;

        public OnlineServicesManager(Core.VersionControl.IVersionControlManager versionControlManager, SprintrConnector.ISprintrConnector sprintrConnector)
        {
            this.versionControlManager = versionControlManager;
            this.sprintrConnector = sprintrConnector;
        }

        public bool IsSprintrProject(IProject project)
        {
            // A null project passes a null path to the connector rather than failing here.
            return this.sprintrConnector.IsSprintrProject(project?.FilePath);
        }

        public bool IsVersionControlled(IProject project)
        {
            // Unlike IsSprintrProject, this needs a non-null project, because FilePath is read
            // directly.
            return this.IsVersionControlled(project.FilePath);
        }

        public bool IsVersionControlled(string path)
        {
            return versionControlManager.GetProjectVersioningInfo(path).IsVersioned();
        }
    }
}
