/*
 * Exposes the current selection held by a handler.
 */
namespace Zenranix.Modeler.Common
{
    public interface ISelectionHandler
    {
        Selection Selection { get; }
    }
}
