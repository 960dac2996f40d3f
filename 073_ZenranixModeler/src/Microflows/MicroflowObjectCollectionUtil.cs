/*
 * Casts a microflow object collection to its internal interface; a collection that does not
 * implement it throws.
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
