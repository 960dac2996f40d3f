/*
 * Registers the published app service document type through a MEF export, with its display name,
 * icon and category. New documents are identified by their module identifier together with a name.
 * They open in a non-modal AppServiceEditor.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.WebServices.Publish
{
	[UIName("Published app service")]
	public class PublishedAppServiceIdentifier : NamedDocumentIdentifier<PublishedAppServiceIdentifier, PublishedAppService>
	{
		public PublishedAppServiceIdentifier(ModuleIdentifier moduleIdentifier, string providedServiceName)
			: base(moduleIdentifier, providedServiceName) { }
	}

	[Export(typeof(IDocumentType))]
	public class PublishedAppServiceDocumentType : NamedDocumentType<PublishedAppService>
	{
		public override string Name
		{
			get { return "Published app service"; }
		}

		public override System.Drawing.Image Icon
		{
			get { return Resources.box__plus; }
		}

		public override string Category
		{
			get { return "Integration"; }
		}

		/// <summary>
		/// The name passed in becomes the provided service name of the identifier, scoped to the
		/// module.
		/// </summary>
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new PublishedAppServiceIdentifier(module.Identifier, name);
		}

		public override bool HasModalEditor
		{
			get { return false; }
		}

		protected override Control CreateEditor(PublishedAppService publishedAppService)
		{
			return new AppServiceEditor(publishedAppService);
		}
	}
}
