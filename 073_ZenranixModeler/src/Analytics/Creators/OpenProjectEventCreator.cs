/*
 * Builds the project opened event, recording the kind of version control the project uses as found
 * by looking up its file path.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Analytics.Creators
{
    [Service]
    public class OpenProjectEventCreator : IOpenProjectEventCreator
    {
        private readonly ISprintrConnector sprintrConnector;
        private readonly IVersionControlManager versionControlManager;

        public OpenProjectEventCreator(ISprintrConnector sprintrConnector, IVersionControlManager versionControlManager)
        {
            this.sprintrConnector = sprintrConnector;
            this.versionControlManager = versionControlManager;
        }

        public IApplicationEvent GetApplicationEvent([NotNull] IProject project)
        {
            return new ProjectOpenedApplicationEvent(GetVersionControlType(project));
        }

        /// <summary>
        /// Order matters: the Sprintr lookup runs first. A project the connector knows is reported
        /// as Sprintr or External from its ExternalTeamServer flag, and the version control manager
        /// is asked only otherwise.
        /// </summary>
        private VersionControlType GetVersionControlType(IProject project)
        {
            var sprintrProject = sprintrConnector.GetSprintrProject(project.FilePath);
            if (sprintrProject != null)
            {
                return sprintrProject.ExternalTeamServer
                    ? VersionControlType.External
                    : VersionControlType.Sprintr;
            }

            // A project the connector does not know is External when the manager reports it
            // versioned, otherwise None.
            return versionControlManager.GetProjectVersioningInfo(project.FilePath).IsVersioned()
                ? VersionControlType.External
                : VersionControlType.None;
        }
    }
}
