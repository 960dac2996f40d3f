/*
 * Builds the project import dialog each time one is asked for, passing it the help page opener and
 * the directory form part factory it was constructed with. Each call returns a new form, so no
 * dialog state carries over between imports.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.ProjectHandling
{
	/// <summary>
	/// Makes a new import dialog on every call, handing it the shared services.
	/// </summary>
	[Service]
	internal class ImportProjectFormFactory : IImportProjectFormFactory
	{
		private readonly IHelpPageOpener helpPageOpener;
		private readonly IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory;

		public ImportProjectFormFactory(IHelpPageOpener helpPageOpener, IProjectDirectoryFormPartFactory projectDirectoryFormPartFactory)
		{
			this.helpPageOpener = helpPageOpener;
			this.projectDirectoryFormPartFactory = projectDirectoryFormPartFactory;
		}

		public ImportProjectForm CreateImportProjectForm(string suggestedNewProjectName, bool isAppStoreDownload, bool suggestToUploadToSprintr)
		{
			// The three call arguments go straight to the form; this factory neither checks nor
			// changes the suggested name.
			return new ImportProjectForm(helpPageOpener, projectDirectoryFormPartFactory, suggestedNewProjectName, isAppStoreDownload, suggestToUploadToSprintr);
		}
	}
}
