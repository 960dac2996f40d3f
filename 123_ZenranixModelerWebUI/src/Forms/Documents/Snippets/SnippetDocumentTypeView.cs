using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Snippets
{
    /// <summary>
    /// The presentation of snippets in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class SnippetDocumentTypeView : NamedDocumentTypeView<Snippet>
    {
        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.Snippet;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.Snippet;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;
    }
}
