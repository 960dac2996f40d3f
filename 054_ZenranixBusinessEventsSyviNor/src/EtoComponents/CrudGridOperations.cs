/*
 * Adapts plain delegates to ICrudGridOperations, and a null add or delete delegate turns that
 * toolbar button off.
 */
namespace Zenranix.BusinessEvents.SyviNor.EtoComponents;

public class CrudGridOperations<T>(Action<T> onEdit, Action? onAdd, Action<T>? onDelete) : ICrudGridOperations<T> where T : class
{
    public void OnEdit(T item) => onEdit(item);

    public void OnAdd() => onAdd();

    public void OnDelete(T item) => onDelete(item);

    public bool CanAdd() => onAdd != null;

    public bool CanDelete() => onDelete != null;
}
