/*
 * Supplies layouts and page template categories for page creation; the native lists take no
 * argument, while the web lists are filtered by layout type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages.Creation
{
	internal interface ICreatePageDataSource
	{
		IEnumerable<Layout> GetNativeLayouts();
		IEnumerable<Layout> GetWebLayouts(LayoutType layoutType);
		IEnumerable<TemplateCategory<PageTemplateItem>> GetNativeCategories();
		IEnumerable<TemplateCategory<PageTemplateItem>> GetWebCategories(LayoutType layoutType);
	}
}
