using System;
using System.Collections;
using System.Collections.Generic;

namespace Generic.Collections.NEnumerator
{
    /// <summary>
    /// An enumerator base (the namespace 117's EnumeratorFromList names; no file held it): a
    /// subclass supplies Current and MoveNext; Reset is not supported and Dispose does nothing.
    /// </summary>
    public abstract class DefaultEnumerator<T> : IEnumerator<T>
    {
        public abstract T Current { get; }

        object IEnumerator.Current => Current;

        public abstract bool MoveNext();

        public virtual void Reset()
        {
            throw new NotSupportedException();
        }

        public virtual void Dispose()
        {
        }
    }
}
