/*
 * Collects every local identifier reference under a storage object. Each IHasLocalUsages object
 * reports its references into one shared LocalUsages list, which records the object and the
 * property that holds each reference.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections;
using System.Collections.Generic;

namespace Zenranix.Modeler.Common
{
	public class LocalUsage
	{
		public LocalUsage(IDocumentObject origin, string propertyName, ILocalIdentifier localIdentifier)
		{
			Origin = origin;
			PropertyName = propertyName;
			LocalIdentifier = localIdentifier;
		}

		public IDocumentObject Origin { get; }
		public string PropertyName { get; }
		public ILocalIdentifier LocalIdentifier { get; }
	}

	public class LocalUsages : IEnumerable<LocalUsage>
	{
		private readonly IList<LocalUsage> localUsages = new List<LocalUsage>();

		public static LocalUsages Collect(IStorageObject root)
		{
			var localUsages = new LocalUsages();
			foreach (var usage in root.GetAllStorageObjects<IHasLocalUsages>())
			{
				// Usages keep the order in which GetAllStorageObjects visits their objects.
				usage.CollectLocalUsages(localUsages);
			}
			return localUsages;
		}

		public void Add(IDocumentObject origin, string propertyName, ILocalIdentifier localIdentifier)
		{
			// Unset identifiers are dropped, so callers can report properties without checking
			// them for null first.
			if (localIdentifier == null)
				return;
			localUsages.Add(new LocalUsage(origin, propertyName, localIdentifier));
		}

		public IEnumerator<LocalUsage> GetEnumerator()
		{
			return localUsages.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return localUsages.GetEnumerator();
		}
	}
}
