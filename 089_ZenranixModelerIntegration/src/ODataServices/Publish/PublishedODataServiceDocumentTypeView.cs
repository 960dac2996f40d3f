using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    /// <summary>
    /// The presentation of published OData services in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class PublishedODataServiceDocumentTypeView : NamedDocumentTypeView<PublishedODataService>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.PublishedODataService;

        public override System.Drawing.Image Icon => Icons.PublishedODataService;

        public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;
    }
}
