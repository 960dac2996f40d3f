using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    /// <summary>
    /// The presentation of document templates in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class DocumentTemplateDocumentTypeView : NamedDocumentTypeView<DocumentTemplate>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.Template;

        public override System.Drawing.Image Icon => Icons.Template;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;
    }
}
