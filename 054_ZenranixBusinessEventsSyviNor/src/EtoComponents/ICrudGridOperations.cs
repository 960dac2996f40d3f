/*
 * Callbacks a grid of T items uses to add, edit and delete, and to ask whether adding or deleting
 * is allowed.
 */
namespace Zenranix.BusinessEvents.SyviNor.EtoComponents;

public interface ICrudGridOperations<T> where T : class
{
    void OnEdit(T item);
    void OnAdd();
    void OnDelete(T item);
    bool CanAdd();
    bool CanDelete();
}
