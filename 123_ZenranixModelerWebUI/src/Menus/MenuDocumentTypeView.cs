using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Menus
{
    /// <summary>
    /// The presentation of menu documents in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class MenuDocumentTypeView : NamedDocumentTypeView<MenuDocument>
    {
        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.MenuBar;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.EtoIcons.MenuBar.ToSystemImage();

        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;
    }
}
