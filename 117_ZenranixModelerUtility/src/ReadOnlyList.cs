/*
 * Read-only view over an IList. Reads go to the wrapped ListWrapper base, while each mutating
 * member and the indexer setter throw NotSupportedException. IsReadOnly and IsFixedSize both
 * report true.
 */
#nullable disable

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Zenranix.Modeler.Utility;

[DebuggerDisplay("Count = {Count}")]
public class ReadOnlyList<T> : ListWrapper<IList<T>, T>, IReadOnlyList<T>
{
    public static ReadOnlyList<T> Empty()
    {
        // Each call builds a new instance over a new empty List.
        return new ReadOnlyList<T>(new List<T>());
    }

    internal ReadOnlyList(IList<T> items) : base(items)
    {
    }

    /// <summary>
    /// This is a getter, so each throw gets a freshly created exception.
    /// </summary>
    protected NotSupportedException ModificationNotSupported =>
            new NotSupportedException("Modification of this list is not supported.");

    public override void Insert(int index, T item)
    {
        throw ModificationNotSupported;
    }

    public override void RemoveAt(int index)
    {
        throw ModificationNotSupported;
    }

    public override T this[int index]
    {
        get
        {
            // Reading passes straight to the wrapped list; only writing is blocked.
            return base[index];
        }
        set
        {
            throw ModificationNotSupported;
        }
    }

    public override void Add(T item)
    {
        throw ModificationNotSupported;
    }

    public override void Clear()
    {
        throw ModificationNotSupported;
    }

    public override bool IsReadOnly => true;

    public override bool Remove(T item)
    {
        throw ModificationNotSupported;
    }

    public override bool IsFixedSize => true;
}
