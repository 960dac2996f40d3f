/*
 * Extension that casts a collection to its internal interface; it throws InvalidCastException if
 * the collection does not implement it.
 */
namespace Zenranix.Modeler.Microflows
{
    internal static class MicroflowObjectCollectionUtil
    {
        public static IMicroflowObjectCollectionInternal AsInternal(this IMicroflowObjectCollection collection)
        {
            return (IMicroflowObjectCollectionInternal)collection;
        }
    }
}
