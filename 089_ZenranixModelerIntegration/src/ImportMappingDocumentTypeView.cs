using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The presentation of import mappings in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class ImportMappingDocumentTypeView : NamedDocumentTypeView<ImportMapping>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.ImportMapping;

        public override System.Drawing.Image Icon => Icons.ImportMapping;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;
    }
}
