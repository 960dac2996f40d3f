/*
 * Walks the contained object properties of a storage object and clears those whose retention is
 * Conversion. A list is emptied and a single reference is set to null. Properties that are kept
 * are descended into, so conversion-only data is removed at every depth of the containment tree.
 */
using System.Collections;
using Zenranix.Common;
using Zenranix.Modeler.Storage.Caches;

namespace Zenranix.Modeler.Storage;

public class OldObjectCleaner
{
	private readonly ITypeCache typeCache;

	public OldObjectCleaner([NotNull] ITypeCache typeCache)
	{
		this.typeCache = typeCache ?? throw new System.ArgumentNullException(nameof(typeCache));
	}

	public void ClearOldObjectProperties(IStorageObject obj)
	{
		var objectProperties = typeCache.FindCachedType(obj.GetType()).GetProperties(StoragePropertyType.Objects, StorageMoment.Load, true);
		foreach (ICachedProperty cachedProperty in objectProperties)
		{
			// A cleared property is not descended into, since its children are removed with it.
			var clearCompleteProperty = cachedProperty.Attribute.Retention == RetentionType.Conversion;

			if (cachedProperty.IsList)
			{
				// The list returned by the getter is cleared in place, so it must be mutable.
				var children = (IList)cachedProperty.Property.GetValue(obj, null);
				if (clearCompleteProperty)
				{
					children.Clear();
				}
				else
				{
					foreach (IStorageObject child in children)
					{
						ClearOldObjectProperties(child);
					}
				}
			}
			else
			{
				if (clearCompleteProperty)
				{
					cachedProperty.Property.SetValue(obj, null);
				}
				else
				{
					var child = (IStorageObject)cachedProperty.Property.GetValue(obj, null);
					// A null single reference is skipped, whereas list entries are not
					// null-checked.
					if (child != null)
					{
						ClearOldObjectProperties(child);
					}
				}
			}
		}
	}
}
