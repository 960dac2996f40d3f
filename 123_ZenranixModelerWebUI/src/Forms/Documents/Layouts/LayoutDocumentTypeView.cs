using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Layouts
{
    /// <summary>
    /// The presentation of layouts in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class LayoutDocumentTypeView : NamedDocumentTypeView<Layout>
    {
        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.NativeLayout;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.NativeLayout;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;
    }
}
