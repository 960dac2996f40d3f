using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
	/// <summary>
	/// Type provider for PageTemplate documents; the editor comes from the page template view provider.
	/// </summary>
	[Service]
	public class PageTemplateDocumentType : NamedDocumentType<PageTemplate>, IPageTemplateDocumentType
	{
		/// <inheritdoc />
		public override LocalizableString Name => "Page template";

		public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new PageTemplateIdentifier(module.Identifier, name);
		}

		/// <inheritdoc />
		public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			// all documents are allowed
			return true;
		}

		/// <summary>
		/// Asks for a name in the page's folder; the template gets a copy of the page's layout call
		/// (the layout and the widgets in its placeholders). Null when the user cancels.
		/// </summary>
		public PageTemplate CreateFromPage(Page source)
		{
			var folder = source.GetFolderBase();
			var name = AskUserForName(folder, source.Name);
			if (!name.HasValue)
				return null;

			var pageTemplate = new PageTemplate(folder, name.Value);
			pageTemplate.LayoutCall = StorageUtil.MakeCopy(source.LayoutCall, pageTemplate, typeof(PageTemplate));
			folder.AddDocument(pageTemplate, save: true);
			return pageTemplate;
		}
	}
}
