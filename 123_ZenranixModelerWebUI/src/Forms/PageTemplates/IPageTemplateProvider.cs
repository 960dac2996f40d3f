/*
 * Provides page template categories for native and web pages; both receive the template types to
 * consider, and the web variant also takes a layout type.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	public interface IPageTemplateProvider
	{
		IEnumerable<TemplateCategory<PageTemplateItem>> GetNativeCategories(ICollection<Type> templateTypes);
		IEnumerable<TemplateCategory<PageTemplateItem>> GetWebCategories(ICollection<Type> templateTypes, LayoutType layoutType);
	}
}
