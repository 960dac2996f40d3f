/*
 * Selects a Page through CommonSelectors.SelectDocument with a factory that uses createPage when
 * given, and creates and saves a new Page in the folder when createPage is absent or returns null;
 * the result is rewrapped as an Option.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI
{
    public static class FormSelector
    {
        public static Option<Page> SelectPage(IHasContext context, Page page, Func<FolderBase, Page> createPage = null)
        {
			var result = CommonSelectors.SelectDocument(context, page,
				container => createPage != null ? createPage(container) ?? container.CreateAndSaveDocument<Page>().ValueOrDefault() : container.CreateAndSaveDocument<Page>().ValueOrDefault(), true);
			return result.HasValue ? Option.From(result.Value) : Option.None;
		}
	}
}
