using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.ProjectHandling.Checkout;
using Zenranix.Modeler.ProjectHandling.Packages;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
	/// <summary>
	/// Opens apps for the user interface: an .mpr file (through a ProjectFileOpenerUI), the .mpr of
	/// a directory, an app package (.mpk, imported as a new app) or a Team Server app (checked out
	/// first).
	/// </summary>
	[Service]
	internal class ProjectOpenerUI : IProjectOpenerUI
	{
		private const string PROJECT_FILE_EXTENSION = ".mpr";
		private const string PACKAGE_FILE_EXTENSION = ".mpk";

		private readonly IProjectFileOpenerUIFactory projectFileOpenerUIFactory;
		private readonly IProjectPackageImporterUI projectPackageImporterUI;
		private readonly IProjectCheckouterUI projectCheckouterUI;
		private readonly ISprintrConnector sprintrConnector;
		private readonly IDialogs dialogs;

		public ProjectOpenerUI(
			IProjectFileOpenerUIFactory projectFileOpenerUIFactory,
			IProjectPackageImporterUI projectPackageImporterUI,
			IProjectCheckouterUI projectCheckouterUI,
			ISprintrConnector sprintrConnector,
			IDialogs dialogs)
		{
			this.projectFileOpenerUIFactory = projectFileOpenerUIFactory;
			this.projectPackageImporterUI = projectPackageImporterUI;
			this.projectCheckouterUI = projectCheckouterUI;
			this.sprintrConnector = sprintrConnector;
			this.dialogs = dialogs;
		}

		public void OpenRecentProject(string projectFilePath)
		{
			OpenFileProject(projectFilePath);
		}

		public OpenProjectResult OpenFileProject(string projectFilePath)
		{
			return projectFileOpenerUIFactory.Create(projectFilePath).OpenProject();
		}

		/// <summary>
		/// Opens the one .mpr file of the directory.
		/// </summary>
		public OpenProjectStatus OpenProject(string projectDirectory)
		{
			var projectFiles = Directory.Exists(projectDirectory)
				? Directory.GetFiles(projectDirectory, "*" + PROJECT_FILE_EXTENSION)
				: new string[0];

			if (projectFiles.Length == 0)
			{
				dialogs.Error($"There is no app file ({PROJECT_FILE_EXTENSION}) in '{projectDirectory}'.");
				return OpenProjectStatus.FileNotFound;
			}

			if (projectFiles.Length > 1)
			{
				dialogs.Error($"There is more than one app file ({PROJECT_FILE_EXTENSION}) in '{projectDirectory}'; open one of them.");
				return OpenProjectStatus.OtherError;
			}

			return OpenFileProject(projectFiles[0]).Status;
		}

		/// <summary>
		/// The app must be one of the signed-in user's Team Server apps; it is checked out to a
		/// directory the user picks and opened from there.
		/// </summary>
		public OpenProjectStatus OpenSprintrProject(string sprintrProjectID)
		{
			var sprintrProject = sprintrConnector.Projects.FirstOrDefault(p => p.ProjectID == sprintrProjectID);
			if (sprintrProject == null)
			{
				dialogs.Error($"There is no Team Server app with ID '{sprintrProjectID}' that you have access to.");
				return OpenProjectStatus.SprintrAppNotFound;
			}

			var checkedOutDirectory = projectCheckouterUI.CheckoutProject();
			return checkedOutDirectory.HasValue
				? OpenProject(checkedOutDirectory.Value)
				: OpenProjectStatus.Cancelled;
		}

		/// <summary>
		/// Imports the package as a new app named after the file.
		/// </summary>
		public bool ImportProjectPackage(string packageFilePath)
		{
			var status = projectPackageImporterUI.Import(packageFilePath,
				Path.GetFileNameWithoutExtension(packageFilePath), false, "Import App Package");
			return status == ImportPackageStatus.Success;
		}

		/// <summary>
		/// A package (.mpk) is imported, any other path is opened as an app file.
		/// </summary>
		public void OpenOrImportProject(string projectPath)
		{
			if (string.Equals(Path.GetExtension(projectPath), PACKAGE_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase))
				ImportProjectPackage(projectPath);
			else
				OpenFileProject(projectPath);
		}
	}
}
