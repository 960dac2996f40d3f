/*
 * Registers published app service documents as an MEF-exported IDocumentType in the Published
 * services category, with a non-modal editor created by ViewFactory as a PublishedAppServiceEditor
 * view.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration;
using System.Windows.Forms;

namespace Zenranix.Modeler.Integration.View
{
	[Export(typeof(IDocumentType))]
	public class PublishedAppServiceDocumentType : NamedDocumentType<PublishedAppService>
	{
		public override string Name { get { return "Published app service"; } }
		public override Image Icon { get { return Resources.published_appservice; }}
		public override string Category { get { return "Published services"; } }
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new PublishedAppServiceIdentifier(module.Identifier, name);
		}
		
		public override bool HasModalEditor { get { return false; } }
		
		/// <summary>
		/// The service is passed under the PublishedAppService key; the cast to Control throws
		/// InvalidCastException if the view is not a control.
		/// </summary>
		protected override Control CreateEditor(PublishedAppService publishedAppService)
		{
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("PublishedAppService", publishedAppService);
			return (Control)ViewFactory.CreateView(ViewType.PublishedAppServiceEditor, viewParameters);
		}
		
		/// <summary>
		/// Shares the PublishedService namespace value with the published web service type.
		/// </summary>
		public override string Namespace { get { return "PublishedService"; } }
	}
}
