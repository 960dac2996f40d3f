/*
 * Implemented by something that is asked to make a given view visible.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public interface ICanEnsureVisible
    {
        void EnsureVisible(IView view);
    }
}
