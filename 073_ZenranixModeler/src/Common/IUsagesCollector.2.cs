/*
 * Declares collecting the Usages of one storage object.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
	interface IUsagesCollector
	{
		Usages Collect(IStorageObject storageObject);
	}
}
