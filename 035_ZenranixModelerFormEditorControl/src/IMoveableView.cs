/*
 * A deletable view that can be copied, records its ViewOrigin, and runs a post-insert step.
 */
namespace Zenranix.Modeler.FormEditorControls
{
    public interface IMoveableView : IDeletableView
    {
        IMoveableView GetCopy();
        ViewOrigin Origin { get; set; }
        bool PostInsert();
    }
}
