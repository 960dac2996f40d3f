/*
 * Walks the storage tree from root and lets each IHasTexts object that StorageUtil finds add its
 * texts to the shared occurrences.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Texts
{
	public static class TextProviderUtil
	{
		public static void CollectTexts(IStorageUnit root, TextOccurrences occurrences)
		{
			StorageUtil.ForEachStorageObjectDo<IHasTexts>(root, provider =>
			{
				provider.CollectTexts(occurrences);
				return true;
			}, true);
		}
	}
}
