/*
 * Snippet document type that builds a snippet from a widget, or creates one for a platform in a
 * folder and returns an Option that may hold no snippet.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Snippets
{
	public interface ISnippetDocumentType : IDocumentTypeView, INamedDocumentType
	{
		Snippet CreateFromWidget(Widget widget);
		Option<Snippet> CreateDocumentWithPlatform(IFolder container, string suggestedName, SnippetType platform);
	}
}
