/*
 * Extension methods that group a sequence into a PowerCollections MultiDictionary keyed by a
 * selector. The values are either the elements themselves or a projection of them.
 */
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Utility
{
  public static class MultiDictionaryUtil
  {
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleType", Justification = "Reviewed. Suppression is OK here.")]
    public static MultiDictionary<U, T> ToMultiDictionary<T, U>(this System.Collections.Generic.IEnumerable<T> elements, System.Func<T, U> getKey)
    {
      return elements.ToMultiDictionary(getKey, x => x);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleType", Justification = "Reviewed. Suppression is OK here.")]
    public static MultiDictionary<U, V> ToMultiDictionary<T, U, V>(this System.Collections.Generic.IEnumerable<T> elements, System.Func<T, U> getKey, System.Func<T, V> getValue)
    {
      // True allows duplicate values under one key, so equal elements that share a key are all
      // kept.
      MultiDictionary<U, V> multiDictionary = new MultiDictionary<U, V>(true);
      foreach (T element in elements)
      {
        U k = getKey(element);
        // Elements whose key is null are dropped; for example, keys a, null, a give one key
        // holding two values.
        if (k != null)
        {
          multiDictionary.Add(k, getValue(element));
        }
      }

      return multiDictionary;
    }
  }
}
