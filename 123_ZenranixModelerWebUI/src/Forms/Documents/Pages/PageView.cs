using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
	/// <summary>
	/// The root view of an open page: a form view whose form is a page (its title is shown by the
	/// title widget, the page can be added as a page template).
	/// </summary>
	public class PageView : FormView
	{
		internal PageView(IFormsContainerView container, Page page, IFormEditor formEditor, IView selection, ViewState viewState, bool isInViewMode)
			: base(container, page, formEditor, selection, viewState, isInViewMode)
		{
		}

		public Page Page => (Page)base.Form;

		public new Page Form => Page;
	}
}
