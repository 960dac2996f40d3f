/*
 * Registers published web service documents as an MEF-exported IDocumentType in the Published
 * services category, with a modal editor built by ViewFactory as a PublishedWebServiceEditor view.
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
	public class PublishedWebServiceDocumentType : NamedDocumentType<PublishedWebService>
	{
		public override string Name { get { return "Published web service"; } }
		public override Image Icon { get { return Resources.published_webservice; }}
		public override bool HasModalEditor { get { return true; } }
		public override string Category { get { return "Published services"; } }
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new PublishedWebServiceIdentifier(module.Identifier, name);
		}
		
		/// <summary>
		/// Passes the service under the PublishedWebService key; the cast to Control throws
		/// InvalidCastException if the view is not a control.
		/// </summary>
		protected override Control CreateEditor(PublishedWebService publishedWebService)
		{
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("PublishedWebService", publishedWebService);
			return (Control)ViewFactory.CreateView(ViewType.PublishedWebServiceEditor, viewParameters);
		}
		
		/// <summary>
		/// Same namespace value as the published app service type.
		/// </summary>
		public override string Namespace { get { return "PublishedService"; } }
	}
}
