/*
 * Registers the document type for published app services. It provides the display name, icons,
 * weight, category, identifier creation and the find-documents entry. It also opens a non-modal
 * editor that ViewFactory builds from the service passed as a parameter. It adds no name checks or
 * document creation of its own, and it sets Namespace to PublishedService.
 */
using System.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class PublishedAppServiceDocumentType : NamedDocumentTypeWithView<PublishedAppService>
	{
		public override Internationalization.LocalizableString Name => "Published app service (deprecated)";

		public override Image Icon => Theming.Icons.PublishedAppService;

		public override Eto.Drawing.Image EtoIcon => Theming.EtoIcons.PublishedAppService;

		public override float Weight => 6;
		
		public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new PublishedAppServiceIdentifier(module.Identifier, name);
		}

		public override bool HasModalEditor => false;

		protected override System.Windows.Forms.Control CreateEditor(PublishedAppService publishedAppService)
		{
			var viewParameters = new ViewParameters();
			viewParameters.AddParameter("PublishedAppService", publishedAppService);
			return (System.Windows.Forms.Control)ViewFactory.CreateView(ViewType.PublishedAppServiceEditor, viewParameters);
		}

		public override string Namespace => "PublishedService";

		public override IFindDocumentsEntry GetFindDocumentsEntry()
		{
			return new TypedDocumentEntry<PublishedAppService>("published app services (deprecated)", GetFindDocumentColumns());
		}
	}
}
