/*
 * Provides Next for an enumerator: it advances the enumerator and returns the new current item,
 * and throws InvalidOperationException once the enumerator has no more items.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    internal static class EnumerableExtensions
    {
        public static T Next<T>(this IEnumerator<T> @enum)
        {
            if (!@enum.MoveNext())
            {
                throw new System.InvalidOperationException();
            }

            return @enum.Current;
        }
    }
}
