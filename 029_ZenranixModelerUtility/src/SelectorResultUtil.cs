/*
 * Maps the value inside a SelectorResult to a new type while keeping its variant.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
    public static class SelectorResultUtil
    {
        public static SelectorResult<U> Select<T, U>(this SelectorResult<T> selectorResult, [InstantHandle] Func<T, U> selector)
            where T : class
            where U : class
        {
            switch (selectorResult)
            {
                case SelectorResult<T>.Some some:
                    // The selector runs only for Some, and New turns a null result into None.
                    return SelectorResult.New(selector(some.Value));

                case SelectorResult<T>.None none:
                    return SelectorResult.None<U>();

                case SelectorResult<T>.Cancel cancel:
                    return SelectorResult.Cancel<U>();

                default:
                    // Reached only by a subclass other than the three nested variants.
                    throw new InvalidOperationException();
            }
        }
    }
}
