/*
 * Builds a new page from a layout: the page takes the layout's identifier and canvas size, then an
 * optional template fills it and its use is reported to analytics, and a caller callback runs
 * last.
 */
using Zenranix.Common;
using Zenranix.Modeler;
using Zenranix.Modeler.Projects;
using System;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Url;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Analytics;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
	[Service]
	internal class PageInstantiator : IPageInstantiator
	{
		public PageInstantiator( IPageTemplateInstantiator templateInstantiator, IAnalyticsEventManager analyticsEventManager )
		{
			this.templateInstantiator = templateInstantiator;
			this.analyticsEventManager = analyticsEventManager;
		}

		private readonly IPageTemplateInstantiator templateInstantiator;
		private readonly IAnalyticsEventManager analyticsEventManager;

		public Page InstantiatePage( Zenranix.Modeler.Projects.IFolder container, string pageName, Layout layout, Option<PageTemplateItem> pageTemplateItem, string languageCode, Action<Page> initializePage )
		{
			Page page = new Page( container, pageName, layout.Identifier, languageCode )
			{
				CanvasWidth = layout.CanvasWidth,
				CanvasHeight = layout.CanvasHeight,
			};

			// With an empty option nothing is instantiated and no analytics event is sent, leaving
			// the page as the bare layout-sized page.
			pageTemplateItem.Do( template =>
			{
				this.templateInstantiator.InstantiatePageTemplate( template, layout, page );
				this.analyticsEventManager.SendEvent( () => new TemplateUsedInPageEditorAnalyticsEvent( template.FullName ) );
			} );

			// The callback runs after any template content has been added, so it sees the filled
			// page; a null callback is simply skipped.
			if ( initializePage != null )
			{
				initializePage( page );
			}

			return page;
		}
	}
}
