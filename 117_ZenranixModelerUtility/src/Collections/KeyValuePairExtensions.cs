namespace Zenranix.Modeler.Utility.Collections;

/// <summary>
/// Extensions to support deconstructing KeyValuePair`2 like tuple
/// </summary>
public static class KeyValuePairExtensions
{
    /// <summary>
    /// Deconstructor method
    /// </summary>
    /// <param name="kvp">Current Element from IEnumerable</param>
    /// <param name="key">Key output</param>
    /// <param name="value">Value output</param>
    /// <typeparam name="TKey">Key type</typeparam>
    /// <typeparam name="TValue">Value type</typeparam>
    public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> kvp, out TKey key, out TValue value)
    {
        key = kvp.Key;
        value = kvp.Value;
    }
}
