/*
 * Gives a view access to the template form it shows.
 */
namespace Zenranix.Modeler.WebUI.Forms.Documents.Bases
{
	public interface ITemplateFormBaseView
	{
		TemplateFormBase TemplateForm { get; }
	}
}
