/*
 * Registers the published web service document type through a MEF export, with its display name,
 * icon, category and identifier factory, and opens each document in a modal editor showing its
 * first versioned service.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	[Export(typeof(IDocumentType))]
	public class PublishedWebServiceDocumentType : NamedDocumentType<PublishedWebService>
	{
		protected override Control CreateEditor(PublishedWebService publishedWebService)
		{
			// Reading VersionedService first adds a consumable version when the document has none,
			// so opening the editor can change an empty document.
			var control = new VersionedServiceControl(publishedWebService.VersionedService, true, false);
			return new ModalPropertiesEditorControl(publishedWebService, control);
		}

		public override string Name
		{
			get { return "Published web service"; }
		}

		public override Image Icon
		{
			get { return Resources.PublishedWebService; }
		}

		public override bool HasModalEditor
		{
			get { return true; }
		}

		public override string Category
		{
			get { return "Integration"; }
		}

		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new PublishedWebServiceIdentifier(module.Identifier, name);
		}
	}
}
