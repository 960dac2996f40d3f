/*
 * Provides a tabbed editor for a published REST service, passing the service and its name to the
 * base control and then initializing the editor from a spec built on that same service.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	class RestServiceEditor : UIFrameworkTabbedEditorControl
	{
		private readonly PublishedRestService publishedRestService;

		public RestServiceEditor(PublishedRestService publishedRestService)
			: base(publishedRestService, publishedRestService.Name)
		{
			this.publishedRestService = publishedRestService;

			IUIFrameworkControlSpec spec = new PublishedRestServiceSpec(publishedRestService);
			this.Init(spec);
		}

		public override string TabTitle
		{
			get
			{
				// The title is recomputed from the service on every read rather than reusing the
				// name given to the base constructor.
				return TabbedEditorControl.GetDocumentTabTitle(publishedRestService);
			}
		}
	}
}
