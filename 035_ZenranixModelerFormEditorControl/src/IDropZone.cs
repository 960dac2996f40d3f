/*
 * A view that accepts a moveable view only after first checking whether it can be inserted.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public interface IDropZone : IView
    {
        bool CanInsertElement(IMoveableView view);
        void InsertElement(IMoveableView view);
    }
}
