using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.WebPageEditors;

namespace Zenranix.Modeler.WebUI.Forms
{
	/// <summary>
	/// Builds the editor the form view providers open for a page, snippet, layout, template or
	/// building block. Written from its interface and callers.
	/// </summary>
	[Service]
	public class FormEditorFactory : IFormEditorFactory
	{
		private readonly IWebPageEditorProvider webPageEditorProvider;

		public FormEditorFactory(IWebPageEditorProvider webPageEditorProvider)
		{
			this.webPageEditorProvider = webPageEditorProvider;
		}

		public FormEditor Create(FormBase form)
		{
			return new FormEditor(form, webPageEditorProvider);
		}
	}
}
