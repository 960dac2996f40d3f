using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	/// <summary>
	/// Fills a new page from a page template: the page gets a copy of the template's layout call,
	/// pointed at the page's layout, keeping the arguments for the placeholders that layout has.
	/// Written from its interface and the page instantiator that calls it (the page template
	/// document type copies a template's layout call the same way).
	/// </summary>
	[Service]
	internal class PageTemplateInstantiator : IPageTemplateInstantiator
	{
		public void InstantiatePageTemplate(PageTemplateItem pageTemplateItem, Layout targetLayout, Page targetPage)
		{
			var templateLayoutCall = pageTemplateItem.Template.LayoutCall;
			if (templateLayoutCall == null)
				return;

			var layoutCall = StorageUtil.MakeCopy(templateLayoutCall, targetPage, typeof(Page));
			layoutCall.LayoutId = targetLayout.Identifier;
			foreach (var argument in layoutCall.Arguments.Where(a => targetLayout.GetPlaceholder(a.ParameterName) == null).ToList())
				layoutCall.RemoveArgument(argument);
			targetPage.LayoutCall = layoutCall;
		}
	}
}
