using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DatabaseConnector
{
    /// <summary>
    /// The presentation of database connections in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class DatabaseConnectionDocumentTypeView : NamedDocumentTypeView<DatabaseConnection>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.ConsumedExternalDatabase;

        public override System.Drawing.Image Icon => EtoIcons.ConsumedExternalDatabase.ToSystemImage();

        public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;
    }
}
