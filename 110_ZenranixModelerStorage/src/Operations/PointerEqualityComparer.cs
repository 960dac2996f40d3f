using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Zenranix.Modeler.Storage.Operations
{
    /// <summary>
    /// A generic equality comparer that compares all reference types by their reference
    /// equality.
    /// </summary>
    /// <typeparam name="T"> The reference type to compare. </typeparam>
    public class PointerEqualityComparer<T> : EqualityComparer<T>
    {
        /// <summary>
        /// Compares identity only; any Equals override on T is ignored.
        /// </summary>
        public override bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        public override int GetHashCode(T obj)
        {
            // Uses the runtime identity hash, which stays consistent with ReferenceEquals even
            // when T overrides GetHashCode.
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
