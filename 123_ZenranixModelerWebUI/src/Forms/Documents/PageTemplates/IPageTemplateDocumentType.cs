/*
 * Page template document type that can create a template from an existing page.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
	public interface IPageTemplateDocumentType : INamedDocumentType
	{
		PageTemplate CreateFromPage(Page source);
	}
}
