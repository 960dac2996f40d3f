/*
 * A legacy drag source that returns its payload for a format name.
 */
namespace Zenranix.Modeler.Controls.DragDrop;

public interface ILegacyDragDropObject
{
    object GetData(string format);
}
