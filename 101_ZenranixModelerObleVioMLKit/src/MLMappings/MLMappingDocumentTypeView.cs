using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit.MLMappings
{
    /// <summary>
    /// The presentation of ML model mappings in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class MLMappingDocumentTypeView : NamedDocumentTypeView<MLMappingDocument>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.MLMappingDocument;

        public override System.Drawing.Image Icon => EtoIcons.MLMappingDocument.ToSystemImage();

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;
    }
}
