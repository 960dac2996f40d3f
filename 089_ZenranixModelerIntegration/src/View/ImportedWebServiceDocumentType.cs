using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Integration.View
{
	// The registered document type of consumed web services; its icon and tabbed editor are in
	// 040 ImportedWebServiceDocumentTypeView.
	[Service]
	public class ImportedWebServiceDocumentType : NamedDocumentType<ImportedWebService>
	{
		/// <summary>
		/// Set by the constructor when the container creates the service; it stays null until then.
		/// </summary>
		public static ImportedWebServiceDocumentType Instance { get; private set; }
		public ImportedWebServiceDocumentType() { Instance = this; }

		public override LocalizableString Name { get { return "Consumed web service"; } }
		public override float Weight { get { return 3; } }
		public override INamedDocumentCategory Category { get { return IntegrationPlugin.SERVICES; } }
		public override Identifier CreateIdentifier(IModule module, string name)
		{
			return new ImportedWebServiceIdentifier(module.Identifier, name);
		}

		/// <summary>
		/// New consumed web services open their editor right after creation.
		/// </summary>
		public override bool EditNewDocument { get { return true; } }
	}
}
