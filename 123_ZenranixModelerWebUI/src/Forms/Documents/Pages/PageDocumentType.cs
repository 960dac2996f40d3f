using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
	/// <summary>
	/// Type provider for Page documents; the editor comes from the page view provider.
	/// </summary>
	[Service]
	public class PageDocumentType : NamedDocumentType<Page>, IPageDocumentType
	{
		/// <summary>
		/// The template types offered for a plain new page: none, so every template is offered.
		/// </summary>
		public static readonly IEnumerable<Type> DefaultTemplateTypes = null;

		/// <inheritdoc />
		public override LocalizableString Name => "Page";

		public override INamedDocumentCategory Category => DocumentTypeRegistry.CommonCategory;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new PageIdentifier(module.Identifier, name);
		}

		/// <inheritdoc />
		public override bool AllowUpdatingRunningProject(IProject project, IEnumerable<Guid> changedDocumentsIDs, bool documentsWereDeleted)
		{
			// all documents are allowed
			return true;
		}

		/// <summary>
		/// The page is made in the project's default language. The instantiator is looked up on use,
		/// so the document type does not wait on the template services when the types are listed.
		/// </summary>
		public Page InstantiatePage(IFolder container, string pageName, Layout layout, PageTemplateItem pageTemplateItem, Action<Page> initializePage = null)
		{
			var languageCode = container.GetProject().Settings.LanguageSettings.DefaultLanguageCode;
			return ServiceLocator.Resolve<IPageInstantiator>().InstantiatePage(container, pageName, layout, Option.From(pageTemplateItem), languageCode, initializePage);
		}

		public Page CreateAndSavePage(IFolder container, SupportedPlatform targetPlatform, IEnumerable<Type> templateTypes = null, string namePrefix = "", Action<Page> initializePage = null, bool onlyPopupLayouts = false)
		{
			var page = ServiceLocator.Resolve<IPageCreator>().CreateAndSavePage(container, targetPlatform, templateTypes, namePrefix, initializePage, onlyPopupLayouts);
			return page.HasValue ? page.Value : null;
		}
	}
}
