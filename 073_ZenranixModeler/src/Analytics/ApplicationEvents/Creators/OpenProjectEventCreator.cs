/*
 * Works out how an opened project is versioned and wraps the result in a project-opened analytics
 * event. The Sprintr connector is asked first, using the project's file path. Only when it returns
 * no project does the version-control manager choose between External and None.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Analytics.ApplicationEvents.Creators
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

        private VersionControlType GetVersionControlType(IProject project)
        {
            var sprintrProject = sprintrConnector.GetSprintrProject(project.FilePath);
            if(sprintrProject != null)
            {
                // A Sprintr project on an external team server is reported as External, not
                // Sprintr.
                return sprintrProject.ExternalTeamServer ? VersionControlType.External : VersionControlType.Sprintr;
            }

            var projectInfo = versionControlManager.GetProjectVersioningInfo(project.FilePath);
            // A versioned project that the Sprintr connector does not know is also reported as
            // External.
            return projectInfo.IsVersioned() ? VersionControlType.External : VersionControlType.None;
        }
    }
}
