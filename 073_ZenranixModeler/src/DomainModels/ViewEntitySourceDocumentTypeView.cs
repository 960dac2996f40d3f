using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    /// <summary>
    /// The presentation of view entity sources in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class ViewEntitySourceDocumentTypeView : NamedDocumentTypeView<ViewEntitySourceDocument>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.EntityView;

        public override System.Drawing.Image Icon => EtoIcons.EntityView.ToSystemImage();

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;
    }
}
