/*
 * Collects usages of local identifiers found under a storage object. Collect creates an empty set
 * and asks each IHasLocalUsages object that GetAllStorageObjects returns for the root to add its
 * usages. Each usage records the origin object, the property name and the identifier, and the set
 * enumerates them in the order they were added.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Common
{
    public class LocalUsages : IEnumerable<LocalUsage>
    {
        readonly IList<LocalUsage> localUsages = new List<LocalUsage>();

        public static LocalUsages Collect(IStorageObject root)
        {
            var result = new LocalUsages();
            foreach (var itemWithLocalUsages in root.GetAllStorageObjects<IHasLocalUsages>())
            {
                itemWithLocalUsages.CollectLocalUsages(result);
            }
            return result;
        }

        public void Add(IDocumentObject origin, string propertyName, ILocalIdentifier localIdentifier)
        {
            // Null identifiers are skipped, so callers can pass unset properties without checking
            // them first.
            if (localIdentifier == null) return;
            localUsages.Add(new LocalUsage(origin, propertyName, localIdentifier));
        }

        public IEnumerator<LocalUsage> GetEnumerator()
        {
            return localUsages.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((System.Collections.IEnumerable) localUsages).GetEnumerator();
        }
    }
}
