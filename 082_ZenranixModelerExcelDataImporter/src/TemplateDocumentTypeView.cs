using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ExcelDataImporter.Model
{
    /// <summary>
    /// The presentation of Excel import templates in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class TemplateDocumentTypeView : NamedDocumentTypeView<Template>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.Template;

        public override System.Drawing.Image Icon => Icons.Template;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;
    }
}
