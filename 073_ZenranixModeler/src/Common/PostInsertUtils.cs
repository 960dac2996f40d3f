/*
 * Calls OnPostInsert on each IPostInsert object that GetAllStorageObjects finds under an inserted
 * element.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
	public static class PostInsertUtils
	{
		public static void PostInsert(this IDocumentObject element)
		{
			element.GetAllStorageObjects<IPostInsert>().ForEach(e => e.OnPostInsert());
		}
	}
}
