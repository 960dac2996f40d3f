/*
 * Kinds of stored list, numbered from one: primitives, objects or mergeable objects.
 */
namespace Zenranix.Modeler.Storage
{
	internal enum StorageListType
	{
		Primitive = 1,
		Object = 2,
		ObjectMergeable = 3
	}
}
