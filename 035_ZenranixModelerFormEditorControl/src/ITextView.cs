using Zenranix.Modeler.FormEditorControls.Captions;

namespace Zenranix.Modeler.FormEditorControls
{
    /// <summary>
    /// A text element of the page: placed like any other element and edited through its caption
    /// (typing on a drop zone creates one and starts editing its caption).
    /// </summary>
    public interface ITextView : IMoveableView, IViewWithCaption
    {
    }
}
