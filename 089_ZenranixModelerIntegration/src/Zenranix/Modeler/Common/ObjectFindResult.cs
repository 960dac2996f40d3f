/*
 * Pairs a hit object with the item under the point, with null for the item when only the object
 * was hit.
 */
namespace Zenranix.Modeler.Common
{
    public class ObjectFindResult
    {
        public ObjectFindResult(object obj, object item)
        {
            Object = obj;
            Item = item;
        }

        public object Object { get; }
        public object Item { get; }
    }
}
