using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ConnectorKit.ConnectorDocument
{
    /// <summary>
    /// The presentation of connectors in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class ConnectorDocumentTypeView : NamedDocumentTypeView<Connector>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.Connector;

        public override System.Drawing.Image Icon => EtoIcons.Connector.ToSystemImage();

        public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;
    }
}
