using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The presentation of XML schemas in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class MxXmlSchemaDocumentTypeView : NamedDocumentTypeView<MxXmlSchema>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.Import;

        public override System.Drawing.Image Icon => Icons.Import;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;
    }
}
