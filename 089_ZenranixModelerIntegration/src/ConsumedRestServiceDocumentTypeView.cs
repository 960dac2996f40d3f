using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The presentation of consumed REST services in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class ConsumedRestServiceDocumentTypeView : NamedDocumentTypeView<ConsumedRestService>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.ConsumedRestService;

        public override System.Drawing.Image Icon => EtoIcons.ConsumedRestService.ToSystemImage();

        public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;
    }
}
