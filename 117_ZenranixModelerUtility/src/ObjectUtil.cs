/*
 * Small extension helpers for any object: lowercasing its text, wrapping one value as a list or
 * sequence, applying a function only to non-null references, and turning a null reference into an
 * exception.
 */
#nullable disable

using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility;

public static class ObjectUtil
{
    [Pure]
    public static string ToLowerString(this object obj)
    {
        // A null obj throws NullReferenceException here, because ToString is called on it.
        return obj.ToString().ToLowerInvariant();
    }

    [Pure]
    public static IList<T> Singleton<T>(this T obj)
    {
        return new List<T>(1) { obj };
    }

    [Pure]
    public static IEnumerable<T> ApplySingleton<T>(this T obj) where T : class
    {
        // Null yields an empty sequence, and anything else yields a one-item list.
        return obj?.Singleton() ?? Enumerable.Empty<T>();
    }

    [Pure]
    public static TResult Apply<TSource, TResult>(this TSource obj, [InstantHandle] Func<TSource, TResult> func, TResult defaultt = default(TResult))
        where TSource : class
    {
        return obj == null ? defaultt : func(obj);
    }

    [NotNull]
    public static T ThrowIfNull<T>([CanBeNull] this T value) where T : class
    {
        if (value == null)
        {
            throw new InvalidOperationException();
        }

        return value;
    }
}

[System.AttributeUsage(System.AttributeTargets.All)]
public class OldStyleAttribute : Attribute
{
    public OldStyleAttribute(string description = "") { }
}
