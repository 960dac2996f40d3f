/*
 * Per-node view flags in a tree; Expanded is read-only while the other four are settable.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    public interface INodeViewState
    {
        bool Expanded { get; }
        bool UserExpanded { get; set; }
        bool FilterExpanded { get; set; }
        bool Selected { get; set; }
        bool Visible { get; set; }
    }
}
