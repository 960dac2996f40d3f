/*
 * Names the four corner handles, plus None for no handle.
 */
namespace Zenranix.Modeler.Microflows
{
    public enum DragHandle
    {
        None,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}
