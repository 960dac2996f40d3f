using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.WebServices;

namespace Zenranix.Modeler.Integration.View
{
	[Export(typeof(IDocumentType))]
	public class ImportedWebServiceDocumentType : NamedDocumentType<ImportedWebService>
	{
		/// <summary>
		/// Set by the constructor when MEF creates the export; it stays null until then.
		/// </summary>
		public static ImportedWebServiceDocumentType Instance { get; private set; }
		private ImportedWebServiceDocumentType() { Instance = this; }

		public override string Name { get { return "Consumed web service"; } }
		public override Image Icon { get { return Resources.consumed_webservice; }}
		public override float Weight { get { return 3; } }
		public override string Category { get { return "Consumed services"; } }
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ImportedWebServiceIdentifier(module.Identifier, name);
		}

		/// <summary>
		/// New consumed web services open their editor right after creation.
		/// </summary>
		public override bool EditNewDocument { get { return true; } }
		
		public override bool HasModalEditor { get { return true; } }
		
		protected override Control CreateEditor(ImportedWebService consumedWebService)
		{
			ViewParameters viewParameters = new ViewParameters();
			viewParameters.AddParameter("ConsumedWebService", consumedWebService);
			return (Control)ViewFactory.CreateView(ViewType.ConsumedWebServiceEditor, viewParameters);
		}

		/// <summary>
		/// Adds search result columns; both tolerate a missing WSDL description and show an empty
		/// string instead of throwing.
		/// </summary>
		protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<ImportedWebService> collector)
		{
			base.CollectFindDocumentColumns(collector);
			collector
				.Column("Target namespace", i => i.WsdlDescription == null ? "" : i.WsdlDescription.TargetNamespace)
				.Column("Services", i => i.WsdlDescription?.Services.Select(s => s.Name).CommaSeparated() ?? string.Empty);
		}
	}
}
