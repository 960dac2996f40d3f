/*
 * Gives each contained child that lacks an assigned ID a GUID computed from its parent's ID and a
 * name. The name is built from the context, the property name, the child's qualified type name and
 * a counter. Objects are visited through StorageUtil.ForEachStorageObjectDo. The visited set makes
 * one fixer instance reject any object it has already seen, even across separate calls.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage;

public class DeterministicIDFixer
{
	private readonly ITypeCache typeCache;
	/// <summary>
	/// Objects are compared by reference, so distinct objects with equal IDs or hashes are tracked
	/// separately.
	/// </summary>
	private readonly HashSet<IStorageObject> visitedObjects = new(new PointerEqualityComparer<IStorageObject>());

	public DeterministicIDFixer(ITypeCache typeCache)
	{
		this.typeCache = typeCache;
	}

	public void FixIDs(string context, IStorageObject root)
	{
		// The root must have an assigned ID, because children derive theirs from their parent's
		// ID.
		if (!root.HasSpecificID)
		{
			throw new InvalidOperationException("root.ID should be assigned");
		}

		StorageUtil.ForEachStorageObjectDo<IStorageObject>(root, obj =>
		{
			if (!visitedObjects.Add(obj))
			{
				throw new InvalidOperationException("FixIDs already visited " + Description.TypeAndName(obj, true, true));
			}

			foreach (var property in typeCache.GetCachedType(obj.GetType()).GetProperties(StoragePropertyType.Objects, StorageMoment.Load, true))
			{
				// The counter restarts for each property and advances only for children that
				// receive a new ID. For example, children [assigned, unassigned, unassigned] get
				// the suffixes .0 and .1.
				var objectCtr = 0;
				foreach (var value in property.GetChildren(obj))
				{
					if (!value.HasSpecificID)
					{
						var qualifiedName = typeCache.GetCachedType(value.GetType()).Attribute.QualifiedName;
						value.ID = GuidUtil.Create(obj.ID, $"{context}.{property.Attribute.Name}.{qualifiedName}.{objectCtr++}");
					}
				}
			}

			return true;
		}, false);
	}
}
