using System;
using System.IO;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling
{
	/// <summary>
	/// Shared directory picker of the create, open and download dialogs: suggests a free folder
	/// under the default projects directory and validates it before commit.
	/// </summary>
	public class ProjectDirectoryFormPart
	{
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IProjectDirectoryHelper projectDirectoryHelper;
		private readonly IFileSystem fileSystem;
		private readonly IDialogs dialogs;
		private readonly string defaultProjectsDir;

		/// <summary>
		/// Once the user edits the directory, later name suggestions no longer overwrite it.
		/// </summary>
		private bool userChanged;

		public string ProjectDirectory { get; set; }

		public ProjectDirectoryFormPart(IModelerSettingsManager modelerSettingsManager, IProjectDirectoryHelper projectDirectoryHelper, IFileSystem fileSystem, IDialogs dialogs, string suggestedProjectName)
		{
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectDirectoryHelper = projectDirectoryHelper;
			this.fileSystem = fileSystem;
			this.dialogs = dialogs;
			this.defaultProjectsDir = modelerSettingsManager.Settings.DefaultProjectsDirectory;

			SetSuggestedProjectName(suggestedProjectName);
		}

		public void SetSuggestedProjectName(string suggestedProjectName)
		{
			// Without a default projects directory no suggestion is made and ProjectDirectory
			// stays as it was.
			if (!userChanged && defaultProjectsDir != null)
			{
				ProjectDirectory = projectDirectoryHelper.GetUniqueProjectDirectory(defaultProjectsDir, suggestedProjectName);
			}
		}

		public void CollectControls(IGroup container)
		{
			container.AddFormControl(
					"Project directory",
					new DirectoryPickerEditController("Please select the project directory.", defaultProjectsDir ?? string.Empty))
				.Get(() => ProjectDirectory)
				.Set(v =>
				{
					ProjectDirectory = v;
					userChanged = true;
				})
				.Validate(ValidateProjectDirectoryPath);

			container.AddLabel("The project directory is the directory where the project file (.mpr) and related files such as Java actions and widgets are stored.")
				.IndentControlMargin();
		}

		private Validation ValidateProjectDirectoryPath()
		{
			var directory = (ProjectDirectory ?? string.Empty).Trim();
			if (directory == "")
				return new Validation(ValidationType.BlockingError, "The project directory cannot be empty.");

			var validPath = projectDirectoryHelper.IsValidPath(directory);
			return validPath.Successful ? null : new Validation(ValidationType.BlockingError, validPath.ErrorMessage);
		}

		/// <summary>
		/// An existing directory must be empty and not under version control; a missing one is
		/// created here. On success its parent becomes the next default projects directory, so the
		/// next suggestion lands beside this project.
		/// </summary>
		public bool BeforeCommit()
		{
			var validation = projectDirectoryHelper.ValidateProjectDirectory(ProjectDirectory);
			if (validation.Failed)
			{
				dialogs.Error(validation.ErrorMessage);
				return false;
			}

			if (!fileSystem.DirectoryExists(ProjectDirectory))
			{
				try
				{
					fileSystem.CreateDirectory(ProjectDirectory);
				}
				catch (Exception e)
				{
					dialogs.Error("The directory '" + ProjectDirectory + "' could not be created.", e.ToString());
					return false;
				}
			}

			modelerSettingsManager.Settings.DefaultProjectsDirectory = Path.GetDirectoryName(ProjectDirectory);
			return true;
		}
	}
}
