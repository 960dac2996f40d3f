/*
 * Gives callers access to an UndoManager through one accessor.
 */
namespace Zenranix.Modeler.Utility
{
    public interface IUndoManagerProvider
    {
        UndoManager GetUndoManager();
    }
}
