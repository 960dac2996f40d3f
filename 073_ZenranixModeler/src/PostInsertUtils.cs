using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler
{
    internal static class PostInsertUtils
    {
        /// <summary>
        /// Calls OnPostInsert on the element if it implements IPostInsert, then on each IPostInsert
        /// storage object that GetAllStorageObjects returns for it.
        /// </summary>
        public static void PostInsert(this IDocumentObject element)
        {
            var postInsert = element as IPostInsert;
            postInsert?.OnPostInsert();
            foreach (var o in element.GetAllStorageObjects<IPostInsert>())
            {
                o.OnPostInsert();
            }
        }
    }
}
