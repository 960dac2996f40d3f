using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks
{
    /// <summary>
    /// The presentation of building blocks in the app explorer and the add-document menus: their icons and category
    /// (the document type gives the rest).
    /// </summary>
    [Service]
    public class BuildingBlockDocumentTypeView : NamedDocumentTypeView<BuildingBlock>
    {
        public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.BuildingBlock;

        public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.BuildingBlock;

        public override INamedDocumentCategory Category => DocumentTypeRegistry.PageResourcesCategory;
    }
}
