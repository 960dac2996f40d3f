/*
 * A view that exposes a single editable caption object.
 */
namespace Zenranix.Modeler.FormEditorControls.Captions
{
    public interface IViewWithCaption : IView
    {
        IEditableCaption Caption { get; }
    }
}
