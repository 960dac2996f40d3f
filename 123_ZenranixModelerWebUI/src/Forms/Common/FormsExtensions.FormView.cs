using System.Linq;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	public static partial class FormsExtensions
	{
		/// <summary>
		/// The root view of the form the view is shown in (the view itself when it is one); null
		/// for a view outside a form view.
		/// </summary>
		public static FormView GetFormView(this IView view)
		{
			return view.GetContainingViews<FormView>().FirstOrDefault();
		}

		/// <summary>
		/// The root view of the page the view is shown in; null when it is shown in another kind of
		/// form (a snippet, a layout) or outside one.
		/// </summary>
		public static PageView GetPageView(this IView view)
		{
			return view.GetContainingViews<PageView>().FirstOrDefault();
		}
	}
}
