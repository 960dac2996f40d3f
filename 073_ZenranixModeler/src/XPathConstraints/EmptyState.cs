/*
 * State with no data; its constructor does nothing, so instances differ only by type.
 */
namespace Zenranix.Modeler.XPathConstraints
{
    internal class EmptyState : AutoCompletionState
    {
        public EmptyState()
        { }
    }
}
