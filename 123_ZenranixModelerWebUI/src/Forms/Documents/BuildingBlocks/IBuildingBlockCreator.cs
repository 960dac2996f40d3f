/*
 * Declares building a building block from a given widget.
 */
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks {

    public interface IBuildingBlockCreator {
        BuildingBlock CreateFromWidget(Widget widget);
    }
}
