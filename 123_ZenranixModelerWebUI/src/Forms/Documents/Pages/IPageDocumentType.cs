/*
 * Page document type with two creation paths: InstantiatePage takes an explicit layout and
 * template item, while CreateAndSavePage starts from a target platform with optional template
 * types, a name prefix and a popup-only layout filter. Both accept an optional callback that
 * receives the new page.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
	public interface IPageDocumentType : INamedDocumentType
	{
		Page InstantiatePage(IFolder container, string pageName, Layout layout, PageTemplateItem pageTemplateItem,
			Action<Page> initializePage = null);

		Page CreateAndSavePage(IFolder container, SupportedPlatform targetPlatform, System.Collections.Generic.IEnumerable<Type> templateTypes = null, string namePrefix = "", Action<Page> initializePage = null, bool onlyPopupLayouts = false);
	}
}
