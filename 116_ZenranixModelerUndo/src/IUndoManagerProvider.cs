/*
 * Supplies an UndoManager to callers through a single method.
 */
using Zenranix.Modeler.Undo;
namespace Zenranix.Modeler.Undo
{
    public interface IUndoManagerProvider
    {
        UndoManager GetUndoManager();
    }
}
