using System;
using System.Collections.Concurrent;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility;

public static class FuncUtil
{
    /// <summary>
    /// Compares two delegates by their underlying method information.
    /// </summary>
    /// <param name="first">First delegate to compare</param>
    /// <param name="second">Second delegate to compare</param>
    /// <returns>True if delegates reference the same method</returns>
    public static bool CompareDelegates(Delegate first, Delegate second)
    {
        // Only the method is compared, not the target, so delegates to the same method on
        // different instances count as equal.
        return first.Method.Equals(second.Method);
    }

    /// <summary>
    /// Calls the action when there is one (an event with no handlers is null).
    /// </summary>
    public static void CallMeMaybe(Action action)
    {
        action?.Invoke();
    }

    /// <summary>
    /// Memoizes a function so that it is only evaluated once for a given argument.
    /// Thread-safe using a concurrent dictionary and lazy evaluation.
    /// </summary>
    /// <typeparam name="T">Input type</typeparam>
    /// <typeparam name="U">Output type</typeparam>
    /// <param name="f">Function to memoize</param>
    /// <returns>Memoized version of the function</returns>
    public static Func<T, U> Memoize<T, U>(this Func<T, U> f)
    {
        Validate.ArgumentNotNull(f, "f");
        var cache = new ConcurrentDictionary<T, Lazy<U>>();
        return (T x) => {
            // GetOrAdd may build spare Lazy wrappers in a race, but only the stored one is read,
            // so f runs once per key. Lazy caches a thrown exception too, so a failing key keeps
            // rethrowing; an evaluation cut off by a thread abort is dropped, to run again on the next call.
            var lazy = cache.GetOrAdd(x, key => new Lazy<U>(() => f.Invoke(key)));
            try
            {
                return lazy.Value;
            }
            catch (System.Threading.ThreadAbortException)
            {
                ((ICollection<KeyValuePair<T, Lazy<U>>>)cache).Remove(new KeyValuePair<T, Lazy<U>>(x, lazy));
                throw;
            }
        };
    }
}
