using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The presentation of export mappings in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class ExportMappingDocumentTypeView : NamedDocumentTypeView<ExportMapping>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.ExportMapping;

        public override System.Drawing.Image Icon => Icons.ExportMapping;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;
    }
}
