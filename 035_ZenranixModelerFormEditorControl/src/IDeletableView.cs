/*
 * A view that reports whether it can be deleted and, when deleting, returns a view.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public interface IDeletableView : IView
    {
        bool CanBeDeleted();
        IView Delete();
    }
}
