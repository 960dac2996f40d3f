using System;
using System.IO;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
	/// <summary>
	/// Carries the target paths for a new project, what to upload it as (null for an app that stays
	/// on disk), plus a hook for code that needs to run once it is created.
	/// </summary>
	public class CreateProjectConfig
	{
		public CreateProjectConfig(string projectName, string projectDirectory, UploadProjectInfo uploadProjectInfo)
		{
			ProjectDirectory = projectDirectory;
			// Project file is "<name>.mpr" inside the project directory.
			ProjectFilePath = Path.Combine(ProjectDirectory, projectName + ".mpr");
			UploadProjectInfo = uploadProjectInfo;
		}

		/// <summary>
		/// The configuration of the app chosen in the app settings dialog or taken from a Marketplace
		/// app: a Team Server app is uploaded as a new Team Server project with the app's metadata, and
		/// the settings' OnProjectCreated runs once the project is created.
		/// </summary>
		public static CreateProjectConfig Create(AppSettings settings)
		{
			var uploadProjectInfo = settings.IsSprintrProject
				? new CreateNewSprintrProjectInfo(settings.AppName, settings.RepositoryType, metadata: settings.AppMetaData)
				: null;

			var config = new CreateProjectConfig(settings.AppName, settings.ProjectDirectory, uploadProjectInfo);
			if (settings.OnProjectCreated != null)
				config.ProjectCreated += settings.OnProjectCreated;
			return config;
		}

		public string ProjectDirectory { get; private set; }
		public string ProjectFilePath { get; private set; }
		public UploadProjectInfo UploadProjectInfo { get; private set; }

		public event Action<IProject, ISprintrProject> ProjectCreated;

		public void RaiseProjectCreated(IProject project, ISprintrProject sprintrProject)
		{
			// Does nothing when no handler is attached.
			ProjectCreated?.Invoke(project, sprintrProject);
		}
	}
}
