/*
 * Builds an EqualityComparer from delegates; the equality delegate is required and the hash
 * delegate is optional.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility;

public sealed class GenericEqualityComparer<T> : EqualityComparer<T>
{
    private readonly Func<T, T, bool> equalsFunc;
    private readonly Func<T, int> hashCodeFunc;

    public GenericEqualityComparer(Func<T, T, bool> equalsFunc, Func<T, int> hashCodeFunc = null)
    {
        this.equalsFunc = equalsFunc ?? throw new ArgumentNullException(nameof(equalsFunc));
        this.hashCodeFunc = hashCodeFunc;
    }

    public override bool Equals(T x, T y)
    {
        return equalsFunc.Invoke(x, y);
    }

    public override int GetHashCode(T obj)
    {
        // Without a hash delegate every object hashes to 0, so hash sets and dictionaries still
        // work, but each lookup compares against every entry.
        return hashCodeFunc?.Invoke(obj) ?? 0;
    }
}
