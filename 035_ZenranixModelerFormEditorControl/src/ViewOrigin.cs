/*
 * Where a moveable view came from: the page, a copy, the toolbox or a building block.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public enum ViewOrigin
    {
        Page,
        Copy,
        Toolbox,
        BuildingBlock
    }
}
