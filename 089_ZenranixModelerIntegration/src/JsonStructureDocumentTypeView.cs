using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The presentation of JSON structures in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class JsonStructureDocumentTypeView : NamedDocumentTypeView<JsonStructure>
    {
        public override Eto.Drawing.Image EtoIcon => EtoIcons.Json;

        public override System.Drawing.Image Icon => Icons.Json;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;
    }
}
