/*
 * Notified when focus is gained, with any dragged-over object, and when focus is lost.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public interface IListensFocus
    {
        void GainedFocus(object dragOverObject);
        void LostFocus(bool dragOver);
    }
}
