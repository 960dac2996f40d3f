using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Pages
{
    /// <summary>
    /// The presentation of pages in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class PageDocumentTypeView : NamedDocumentTypeView<Page>
    {
        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.Page;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.Page;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.CommonCategory;
    }
}
