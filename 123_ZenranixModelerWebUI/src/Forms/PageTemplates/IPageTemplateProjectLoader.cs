using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
  /// <summary>
  /// Gives the project a page template is loaded into.
  /// </summary>
  interface IPageTemplateProjectLoader
  {
		/// <summary>
		/// The project in which the template is loaded.
		/// </summary>
		Project Project { get; }
	}
}
