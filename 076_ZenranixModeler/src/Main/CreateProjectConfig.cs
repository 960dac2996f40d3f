/*
 * Holds the inputs for creating a project and relays a ProjectCreated notification to subscribers.
 * The project file path is derived from the name, e.g. "Shop" in "C:\p" gives "C:\p\Shop.mpr".
 */
using System;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.Main
{
	public class CreateProjectConfig
	{
        public CreateProjectConfig(string projectName, string projectDirectory, SprintrUploadInfo sprintrUploadInfo)
        {
            ProjectDirectory = projectDirectory;
            ProjectFilePath = Path.Combine(ProjectDirectory, projectName + ".mpr");
            SprintrUploadInfo = sprintrUploadInfo;
        }

		public string ProjectDirectory { get; private set; }
		public string ProjectFilePath { get; private set; }
        public SprintrUploadInfo SprintrUploadInfo { get; private set; }

        public event Action<IProject, ISprintrProject> ProjectCreated;

        public void RaiseProjectCreated(IProject project, ISprintrProject sprintrProject)
        {
            // With no subscribers the event is null, so raising it does nothing.
            if (ProjectCreated != null) {
                ProjectCreated(project, sprintrProject);
            }
        }
	}
}
