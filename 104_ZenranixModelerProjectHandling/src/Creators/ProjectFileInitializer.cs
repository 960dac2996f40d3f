using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
	/// <summary>
	/// Reads an app file for the openers: its metadata and version check, the load through the
	/// storage, and the save after a conversion. Problems are shown to the user and reported as
	/// Failure.
	/// </summary>
	[Service]
	internal class ProjectFileInitializer : IProjectFileInitializer
	{
		private readonly IDatabaseManager databaseManager;
		private readonly IProjectFileLoader projectFileLoader;
		private readonly IProjectSaver projectSaver;
		private readonly IModelerVersionProvider modelerVersionProvider;
		private readonly IDialogs dialogs;

		public ProjectFileInitializer(IDatabaseManager databaseManager, IProjectFileLoader projectFileLoader, IProjectSaver projectSaver,
			IModelerVersionProvider modelerVersionProvider, IDialogs dialogs)
		{
			this.databaseManager = databaseManager;
			this.projectFileLoader = projectFileLoader;
			this.projectSaver = projectSaver;
			this.modelerVersionProvider = modelerVersionProvider;
			this.dialogs = dialogs;
		}

		/// <summary>
		/// A file that is no app file, or one made by a version this one cannot open, is refused.
		/// </summary>
		public ProcessProjectStatus CheckProjectVersion(string projectFilePath, bool isNewProject, out Metadata metadata)
		{
			metadata = null;
			try
			{
				metadata = databaseManager.RetrieveMetadata(projectFilePath);
			}
			catch (Exception e) when (e is StorageException || e is IOException)
			{
				dialogs.Error($"The file '{projectFilePath}' is not an app file that can be opened.", e);
				return ProcessProjectStatus.Failure;
			}

			var versionCheck = modelerVersionProvider.CheckProjectVersion(metadata.ProductVersion);
			if (versionCheck.Failed)
			{
				dialogs.Error($"The app '{projectFilePath}' cannot be opened: {versionCheck.ErrorMessage}");
				return ProcessProjectStatus.Failure;
			}
			return ProcessProjectStatus.Success;
		}

		public ProcessProjectStatus LoadProject(string projectFilePath, IProgressInfo info, out LoadResult loadResult)
		{
			loadResult = projectFileLoader.Load(info, projectFilePath);
			switch (loadResult.Status)
			{
				case LoadResultStatus.Success:
					return ProcessProjectStatus.Success;
				case LoadResultStatus.Cancelled:
					return ProcessProjectStatus.Cancelled;
				default:
					dialogs.Error($"The app '{projectFilePath}' could not be loaded.", loadResult.Exception);
					return ProcessProjectStatus.Failure;
			}
		}

		public bool ConvertAndSaveProject(IProgressInfo info, IProject project, string projectFilePath, DatabaseFormat databaseFormat, Option<string> languageCode, Option<string> sprintrProjectID)
		{
			return project.ConvertProject(projectFilePath, ConversionMode.ModelAndFileSystem)
				&& SaveInPlace(info, project, projectFilePath, databaseFormat);
		}

		/// <summary>
		/// Writes the app over its own file; a failure is shown and gives false.
		/// </summary>
		public bool SaveInPlace(IProgressInfo info, IProject project, string projectFilePath, DatabaseFormat databaseFormat)
		{
			return !projectSaver.SaveProject(project, projectFilePath, databaseFormat, null, info).ShowErrorDialog();
		}
	}
}
