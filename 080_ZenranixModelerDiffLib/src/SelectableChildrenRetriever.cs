/*
 * Collects the nearest selectable elements below an object. For each object-valued property from
 * the type cache, it reads the value by reflection. It adds children that are selectable and
 * recurses into those that are not, so the descendants of a selectable child are never visited.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Diffing;

namespace Zenranix.Modeler.DiffLib
{
	[Service]
	public class SelectableChildrenRetriever : ISelectableChildrenRetriever
	{
		public IReadOnlyList<IStorageObject> CollectImmediateSelectableChildren(IStorageObject changedObject)
		{
			var children = new List<IStorageObject>();
			var cachedType = Database.TypeCache.GetCachedType(changedObject.GetType());
			foreach (var cachedProperty in cachedType.GetProperties(StoragePropertyType.Objects, StorageMoment.Load, true))
			{
				IEnumerable<IStorageObject> compositions = Enumerable.Empty<IStorageObject>();
				var property = cachedProperty.Property.GetValue(changedObject, null);
				if (cachedProperty.IsList)
				{
					compositions = (IEnumerable<IStorageObject>)property;
				}
				else if (property != null)
				{
					// A single non-null child is wrapped as a one-element sequence; a null one
					// contributes nothing.
					compositions = ((IStorageObject)property).Singleton();
				}

				foreach (var composition in compositions)
				{
					if (IsSelectableElement(composition))
					{
						children.Add(composition);
						continue;
					}

					children.AddRange(CollectImmediateSelectableChildren(composition));
				}
			}

			return children;
		}

		private static bool IsSelectableElement(IStorageObject obj)
		{
			// Only document objects can count as selectable.
			return obj is IDocumentObject documentObject && documentObject.IsSelectableElement();
		}
	}
}
