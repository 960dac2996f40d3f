/*
 * Corner handles for dragging; None, at zero, means no handle.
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
