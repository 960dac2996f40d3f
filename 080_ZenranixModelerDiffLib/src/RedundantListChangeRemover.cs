/*
 * Filters a sequence of differences lazily, dropping list-related ones it judges redundant and
 * passing all others through in their original order. A difference can be dropped only when its
 * object exists in both the base and the new dictionary. Object-list property changes and
 * mergeable list adds or removes are dropped when the list's first child is selectable. Property
 * changes also need the order of shared children to be unchanged. Mergeable reorders are dropped
 * when the list is not registered as mergeable ordered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Diffing;

namespace Zenranix.Modeler.DiffLib
{
	[Service]
	internal class RedundantListChangeRemover : IRedundantListChangeRemover
	{
		public IEnumerable<IDifference> Remove(IDictionary<Guid, ObjectInfo> objectInformation, IDictionary<Guid, MprObject> baseDictionary, IDictionary<Guid, MprObject> newDictionary,
			IEnumerable<IDifference> differences)
		{
			// The three dictionaries travel as one tuple, passed by reference to the helpers.
			var args = (baseDictionary, newDictionary, objectInformation);
			foreach (var diff in differences)
			{
				if (ShouldRemove(diff, ref args))
				{
					continue;
				}

				yield return diff;
			}
		}

		private static bool ShouldRemove(IDifference diff, ref (IDictionary<Guid, MprObject> baseDictionary, IDictionary<Guid, MprObject> newDictionary, IDictionary<Guid, ObjectInfo> objectInformation) args)
		{
			var oldObject = args.baseDictionary.GetOrDefault(diff.ID);
			var newObject = args.newDictionary.GetOrDefault(diff.ID);

			// Differences on objects that were created or deleted are always kept.
			if (oldObject == null || newObject == null)
			{
				return false;
			}

			switch (diff)
			{
				case PropertyChangeDifference propertyDiff:
					var propertyName = propertyDiff.PropertyName;
					// The is var pattern always matches; it only names the property for the checks
					// that follow.
					return oldObject.GetProperty(propertyName) is var oldProperty
						&& oldProperty.IsList && !oldProperty.IsPrimitive
						&& InvolvesChangesInSelectableChildren(oldObject, newObject, propertyName, ref args)
						&& ListOrderingIsUnchanged(oldObject, newObject, propertyName);
				case MergeableListAddDifference mergeableAddDiff:
					return InvolvesChangesInSelectableChildren(oldObject, newObject, mergeableAddDiff.PropertyName, ref args);
				case MergeableListRemoveDifference mergeableRemoveDiff:
					return InvolvesChangesInSelectableChildren(oldObject, newObject, mergeableRemoveDiff.PropertyName, ref args);
				case MergeableListReorderDifference mergeableReorderDiff:
					return !MergeableOrderedListsRegistry.IsMergeableOrdered(oldObject.Type, mergeableReorderDiff.PropertyName);
			}

			return false;
		}

		private static bool InvolvesChangesInSelectableChildren(MprObject baseObject, MprObject newObject, string propertyName, ref (IDictionary<Guid, MprObject> baseDictionary, IDictionary<Guid, MprObject> newDictionary, IDictionary<Guid, ObjectInfo> objectInformation) args)
		{
			// Only the first child decides for the whole list, taken from the base list first and
			// then from the new list; First throws when both lists are empty.
			var firstAffectedChild = baseObject.GetObjects(propertyName).Concat(newObject.GetObjects(propertyName)).First();
			return args.objectInformation[firstAffectedChild.ID].IsSelectableElement;
		}

		internal static bool ListOrderingIsUnchanged(MprObject baseObject, MprObject newObject, string propertyName)
		{
			// The docs say (at http://msdn.microsoft.com/en-us/library/system.collections.generic.list.equals.aspx)
			// "Two List objects are equal if they have the same number of elements and if the elements are equal"
			// That means sequenceEqual may be sufficient but let's be explicit about our intent.

			var baseIDs = baseObject.GetObjects(propertyName).ConvertAll(o => o.ID);
			var newIDs = newObject.GetObjects(propertyName).ConvertAll(o => o.ID);

			// Because IDs can be added or removed from objects, we need to match them first
			baseIDs.RemoveAll(bi => newIDs.All(ni => ni != bi));
			newIDs.RemoveAll(ni => baseIDs.All(bi => bi != ni));

			return baseIDs.SequenceEqual(newIDs);
		}
	}
}
