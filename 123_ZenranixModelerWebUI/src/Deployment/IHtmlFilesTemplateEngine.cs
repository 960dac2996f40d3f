using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Deployment
{
	/// <summary>
	/// Builds the HTML files for a project; the cachebust text is passed into the generated files.
	/// </summary>
	internal interface IHtmlFilesTemplateEngine
	{
		void GenerateFiles(IProject project, string cachebust);

		/// <summary>
		/// Prepares the templates for deployment
		/// </summary>
		/// <param name="project">Project for which will be compiled the templates</param>
		void PrepareTemplates(IProject project);
	}
}
