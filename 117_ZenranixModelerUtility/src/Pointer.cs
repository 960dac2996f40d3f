/*
 * Wraps a getter/setter delegate pair as a Pointer, and turns a list into one pointer per index.
 */
#nullable disable

namespace Zenranix.Modeler.Utility;

public class PointerBase<T> : Pointer<T>
{
    private readonly Func<T> getter;
    private readonly Action<T> setter;

    public PointerBase(Func<T> getter, Action<T> setter)
    {
        this.getter = getter;
        this.setter = setter;
    }

    public void Set(T t)
    {
        setter.Invoke(t);
    }

    public T Get()
    {
        return getter.Invoke();
    }
}

public static class PointerUtil
{
    public static Pointer<T> New<T>(Func<T> getter, Action<T> setter)
    {
        return new PointerBase<T>(getter, setter);
    }

    public static IList<Pointer<T>> ToPointerList<T>(this IList<T> list)
    {
        // Each lambda captures the list and its index, not the element, so Get and Set act on
        // whatever element sits at that index when they are called.
        return ListUtil.Indexes(list)
            .Select(index => New(() => list[index], v => list[index] = v))
            .ToList();
    }
}
