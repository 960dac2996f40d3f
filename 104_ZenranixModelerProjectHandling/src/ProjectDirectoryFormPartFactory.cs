/*
 * Builds project directory form parts, passing each one the settings manager, directory helper,
 * file system and dialog services received at construction. Every call gives a new part; the
 * factory itself holds no state beyond those four services.
 */
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling
{
	/// <summary>
	/// Creates directory form parts, handing each one the shared services.
	/// </summary>
	[Service]
	internal class ProjectDirectoryFormPartFactory : IProjectDirectoryFormPartFactory
	{
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IProjectDirectoryHelper projectDirectoryHelper;
		private readonly IFileSystem fileSystem;
		private readonly IDialogs dialogs;

		public ProjectDirectoryFormPartFactory(IModelerSettingsManager modelerSettingsManager, IProjectDirectoryHelper projectDirectoryHelper, IFileSystem fileSystem, IDialogs dialogs)
		{
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectDirectoryHelper = projectDirectoryHelper;
			this.fileSystem = fileSystem;
			this.dialogs = dialogs;
		}

		/// <summary>
		/// With no argument the suggested project name is the empty string, and that value is
		/// passed to the part unchanged.
		/// </summary>
		public ProjectDirectoryFormPart Create(string suggestedProjectName = "")
		{
			return new ProjectDirectoryFormPart(modelerSettingsManager, projectDirectoryHelper, fileSystem, dialogs, suggestedProjectName);
		}
	}
}
