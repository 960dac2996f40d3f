/*
 * Lists where in the editor an edit can come from; analytics events store the member name through
 * ToString.
 */
namespace Zenranix.Modeler.Workflows.View.Analytics
{
    public enum EditLocation
    {
        Canvas = 0,
        ContextMenu = 1,
        Properties = 2,
    }
}
