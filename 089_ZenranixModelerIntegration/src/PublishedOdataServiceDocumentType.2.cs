/*
 * Registers published OData services as a named document type. It supplies the display name,
 * icons, ordering weight and category, and builds identifiers scoped to a module. It opens a
 * non-modal editor, which the view factory creates with the service passed as the "service"
 * parameter.
 */
using System.Windows.Forms;
using Eto.Drawing;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Label = Eto.Forms.Label;
using ListView = Eto.Forms.ListView;
using Image = System.Drawing.Image;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class PublishedOdataServiceDocumentType : NamedDocumentType<PublishedOdataService>
	{
		public override string Name => "Published OData service";

		public override Image Icon => Icons.PublishedODataService;

		public override Eto.Drawing.Image EtoIcon => EtoIcons.PublishedODataService;

		public override float Weight => 5;

		public override bool HasModalEditor => false;

		public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new PublishedOdataServiceIdentifier(module.Identifier, name);
		}

		protected override Control CreateEditor(PublishedOdataService service)
		{
			var parameters = new ViewParameters();
			parameters.AddParameter("service", service);
			return (Control)ViewFactory.CreateView(ViewType.PublishedOdataServiceEditor, parameters);
		}

		public override void Edit(IDocument document, FocusInfo focusInfo, bool isNew = false)
		{
			// The document is cast to PublishedOdataService, so only documents of that type can be
			// passed. A factory callback is handed over rather than a built control.
			ModelerGui.Instance.EditDocument(document, () => this.CreateEditor((PublishedOdataService)document), focusInfo);
		}
	}
}
