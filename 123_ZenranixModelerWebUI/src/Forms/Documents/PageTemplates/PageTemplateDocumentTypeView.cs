using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates
{
    /// <summary>
    /// The presentation of page templates in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class PageTemplateDocumentTypeView : NamedDocumentTypeView<PageTemplate>
    {
        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.PageTemplate;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.PageTemplate;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;
    }
}
