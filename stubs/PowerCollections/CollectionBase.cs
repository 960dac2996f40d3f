// Stand-in for Wintellect PowerCollections' CollectionBase<T> (the package is not served): the base
// of its collections; only the member the parts call (Clear, which WidgetTypeRegistry calls through
// this base on its MultiDictionary). Written from its callers.
namespace Wintellect.PowerCollections
{
    public abstract class CollectionBase<T>
    {
        /// <summary>Removes every item.</summary>
        public abstract void Clear();
    }
}
