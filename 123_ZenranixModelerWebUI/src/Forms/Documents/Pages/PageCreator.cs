using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.ModelSDK.Client;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
	/// <summary>
	/// Creates a page for the page generators and the document selectors: the user picks one of the
	/// project's layouts for the platform (only pop-up layouts when asked), the page gets a free
	/// name from the prefix and, when template types are given, is filled from the first page
	/// template of those types. Written from its interface and callers; the template gallery of the
	/// new-page dialog is not in the tree.
	/// </summary>
	[Service]
	internal class PageCreator : IPageCreator
	{
		private const string DefaultNamePrefix = "NewPage";

		private readonly IPageInstantiator pageInstantiator;

		public PageCreator(IPageInstantiator pageInstantiator)
		{
			this.pageInstantiator = pageInstantiator;
		}

		public Option<Page> CreateAndSavePage(IFolder container, SupportedPlatform targetPlatform, IEnumerable<Type> templateTypes = null, string namePrefix = "",
			Action<Page> initializePage = null, bool onlyPopupLayouts = false)
		{
			var project = container.GetProject();
			var layouts = project.GetDocuments<Layout>()
				.Where(layout => layout.GetPlatform() == targetPlatform)
				.Where(layout => !onlyPopupLayouts || layout.LayoutType == LayoutType.Popup || layout.LayoutType == LayoutType.ModalPopup)
				.OrderBy(layout => layout.Name)
				.Select(layout => (INode)new Node(layout, layout.Name, null))
				.ToList();
			var selection = CommonSelectors.Select<Layout>("Select the layout of the new page", layouts, null, false);
			if (!selection.HasValue || selection.Value == null)
				return Option.None;

			var types = templateTypes?.ToList();
			var template = types == null ? null : project.GetDocuments<PageTemplate>()
				.Where(t => t.TemplateType != null && types.Contains(t.TemplateType.GetType()) && t.GetPlatform() == targetPlatform)
				.OrderBy(t => t.Name)
				.FirstOrDefault();

			var existingNames = container.GetDocuments().Select(document => document.Name).ToList();
			var name = NameProviderUtil.UniqueName(string.IsNullOrEmpty(namePrefix) ? DefaultNamePrefix : namePrefix, existingNames);
			var languageCode = project.Settings.LanguageSettings.DefaultLanguageCode;
			var templateItem = template == null ? new Option<PageTemplateItem>() : Option.From(new PageTemplateItem(template));
			return Option.From(pageInstantiator.InstantiatePage(container, name, selection.Value, templateItem, languageCode, initializePage));
		}
	}
}
