/*
 * Turns structured differences between two projects into status items for the changes view.
 * Objects are looked up by ID in the base or the new contents. Nested subdifferences are walked
 * recursively, and each property change is labelled with a path such as "Widgets #2 > Caption".
 * Only property and mergeable-list differences become rows; other kinds are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.DiffLib;

namespace Zenranix.Modeler.VersionControl.Diffing
{
	internal class NewStyleDocumentStatusItemGenerator
	{
		/// <summary>
		/// Both dictionaries map object IDs to objects; base is the older side and new is the
		/// changed side.
		/// </summary>
		private readonly Dictionary<Guid, MprObject> baseContentsDictionary;
		private readonly Dictionary<Guid, MprObject> newContentsDictionary;

		public NewStyleDocumentStatusItemGenerator(Dictionary<Guid, MprObject> baseContentsDictionary, Dictionary<Guid, MprObject> newContentsDictionary)
		{
			this.baseContentsDictionary = baseContentsDictionary;
			this.newContentsDictionary = newContentsDictionary;
		}

		/// <summary>
		/// Produces one item per structured difference, in input order.
		/// </summary>
		public IReadOnlyList<ModificationItem> GenerateItems(IEnumerable<StructuredDifference> differences)
		{
			var result = new List<ModificationItem>();
			foreach (var difference in differences)
			{
				// This lazy sequence is built for every difference but passed on only for Change
				// and Move, so the property rows of created or deleted documents are never shown.
				var differencesAsItems = difference.Differences
					.Select(GenerateItemForIDifference)
					.Values()
					.Concat(difference.Subdifferences.SelectMany(subdiff => GenerateItemsForStructuredDifference(GetPrefix(subdiff), subdiff.Difference)));
				switch (difference.GetKind())
				{
					case StructuredDifferenceKind.Create:
						// A created ID must be in the new contents, a deleted one in the base
						// contents, or the indexer throws KeyNotFoundException.
						result.Add(new ModificationItem(newContentsDictionary[difference.ID], DocumentStatusKind.Added, Array.Empty<ObjectStatusItem>()));
						break;
					case StructuredDifferenceKind.Delete:
						result.Add(new ModificationItem(baseContentsDictionary[difference.ID], DocumentStatusKind.Deleted, Array.Empty<ObjectStatusItem>()));
						break;
					case StructuredDifferenceKind.Change:
						// A change shows the new object, while a move below shows the base object.
						result.Add(new ModificationItem(newContentsDictionary[difference.ID], DocumentStatusKind.Modified, differencesAsItems));
						break;
					case StructuredDifferenceKind.Move:
						result.Add(new ModificationItem(baseContentsDictionary[difference.ID], DocumentStatusKind.Moved, differencesAsItems));
						break;
					// Any kind beyond the four handled throws.
					default: throw new ArgumentOutOfRangeException();
				}
			}
			return result;
		}

		/// <summary>
		/// Walks one subdifference tree, prefixing each row's property name with the path down to
		/// it.
		/// </summary>
		private IEnumerable<ObjectStatusItem> GenerateItemsForStructuredDifference(string prefix, StructuredDifference difference)
		{
			var result = new List<ObjectStatusItem>();
			// A created or deleted child has no per-property rows of its own, but its own
			// subdifferences are still visited below.
			if (difference.GetKind() != StructuredDifferenceKind.Create && difference.GetKind() != StructuredDifferenceKind.Delete)
			{
				result.AddRange(difference.Differences.Select(GenerateItemForIDifference).Values().Select(osi => new ObjectStatusItem
				{
					PropertyName = prefix + " > " + osi.PropertyName,
					BaseValue = osi.BaseValue,
					NewValue = osi.NewValue,
					MineValue = osi.MineValue,
					HeadValue = osi.HeadValue
				}));
			}
			// The path grows at each level, for example "Widgets #2" then "Widgets #2 > Caption".
			result.AddRange(difference.Subdifferences.SelectMany(subdifference => GenerateItemsForStructuredDifference(prefix + " > " + GetPrefix(subdifference), subdifference.Difference)));
			return result;
		}

		private static string GetPrefix(Subdifference subdifference)
		{
			// ListIndex is zero-based and shown one-based: "Items" at index 0 becomes "Items #1".
			return subdifference.PropertyName + (subdifference.ListIndex.HasValue ? $" #{subdifference.ListIndex.Value + 1}" : "");
		}

		/// <summary>
		/// Renders one difference as a status row; unsupported difference kinds give None and are
		/// dropped by Values().
		/// </summary>
		private Option<ObjectStatusItem> GenerateItemForIDifference(IDifference diff)
		{
			// Either side can be missing, so null is the default for an object absent from that
			// side.
			var baseObject = baseContentsDictionary.GetOrDefault(diff.ID, null);
			var newObject = newContentsDictionary.GetOrDefault(diff.ID, null);
			switch (diff)
			{
				// With no base object, the base value shows the "not present" resource text. The
				// row is marked purely visual when the new property is mergeable, primitive and
				// not a list.
				case PropertyChangeDifference propertyChangeDifference:
					var newProperty = newObject.GetProperty(propertyChangeDifference.PropertyName);
					return new ObjectStatusItem
					{
						PropertyName = propertyChangeDifference.PropertyName,
						BaseValue = baseObject == null
							? Resources.PropertyValueNotPresent
							: PropertyValueRenderer.GetPropertyValue(baseObject, propertyChangeDifference.PropertyName),
						NewValue = PropertyValueRenderer.GetPropertyValue(newObject, propertyChangeDifference.PropertyName, newContext: baseObject),
						IsPurelyVisual = newProperty.IsMergeable && newProperty.IsPrimitive && !newProperty.IsList
					};
				// The list cases render the whole property value on both sides, not just the
				// added, removed or reordered entries.
				case MergeableListAddDifference mergeableListAddDifference:
					return new ObjectStatusItem
					{
						PropertyName = mergeableListAddDifference.PropertyName,
						BaseValue = PropertyValueRenderer.GetPropertyValue(baseObject, mergeableListAddDifference.PropertyName),
						NewValue = PropertyValueRenderer.GetPropertyValue(newObject, mergeableListAddDifference.PropertyName, newContext: baseObject)
					};
				case MergeableListRemoveDifference mergeableListRemoveDifference:
					return new ObjectStatusItem
					{
						PropertyName = mergeableListRemoveDifference.PropertyName,
						BaseValue = PropertyValueRenderer.GetPropertyValue(baseObject, mergeableListRemoveDifference.PropertyName),
						NewValue = PropertyValueRenderer.GetPropertyValue(newObject, mergeableListRemoveDifference.PropertyName, newContext: baseObject)
					};
				case MergeableOrderedListDifference mergeableOrderedListDifference:
					return new ObjectStatusItem
					{
						PropertyName = mergeableOrderedListDifference.PropertyName,
						BaseValue = PropertyValueRenderer.GetPropertyValue(baseObject, mergeableOrderedListDifference.PropertyName),
						NewValue = PropertyValueRenderer.GetPropertyValue(newObject, mergeableOrderedListDifference.PropertyName, newContext: baseObject)
					};
				default:
					return Option.None;
			}
		}
	}
}
