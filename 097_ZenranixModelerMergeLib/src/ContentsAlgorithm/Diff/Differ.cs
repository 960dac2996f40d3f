/*
 * Computes the diff items that turn a base object tree into a new one with the same root ID. Diff
 * first runs Unifier, which rewrites IDs inside newContents in place, and then diffs;
 * DiffWithoutUnifying skips that step. The diff walks the base tree from the root, emitting a
 * DeleteItem for each object missing from the new tree and property change items for each object
 * present in both, then a CreateItem for every new-only ID. Objects are matched purely by ID, so
 * an object that moved keeps its ID and shows up as changes, not as a delete plus a create.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff
{
    public class Differ
    {
        private readonly MprObject baseContents;
        private readonly MprObject newContents;

        public Differ(MprObject baseContents, MprObject newContents)
        {
            this.baseContents = baseContents;
            this.newContents = newContents;
        }

        public List<DiffItem> Diff()
        {
            // Unification must run before the diff's dictionaries are built, so the rewritten IDs
            // in the new tree are what the diff matches on.
            new Unifier(baseContents, newContents).Unify();
            return DiffWithoutUnifying();
        }

        /// <summary>
        /// Lets SequenceEqual compare primitive lists with byte arrays matched by content;
        /// GetHashCode hashes byte arrays from their bytes so content-equal arrays hash alike.
        /// </summary>
        private class PrimitiveValuesEqualityComparer : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object x, object y)
            {
                return PrimitiveValuesEqual(x, y);
            }

            int IEqualityComparer<object>.GetHashCode(object obj)
            {
                if (obj is byte[])
                {
                    return HashUtil.Combine(((byte[])obj).Select(b => b.GetHashCode()).ToArray());
                }

                return obj.GetHashCode();
            }
        }

        public List<DiffItem> DiffWithoutUnifying()
        {
            // Both trees must share a root ID, since the walk starts from the base root and looks
            // it up in the new tree.
            Validate.Precondition(baseContents.ID == newContents.ID, "The contentss do not have the same ID");

            var baseObjects = baseContents.CreateDictionary();
            var newObjects = newContents.CreateDictionary();

            var diffs = new List<DiffItem>();
            // The base walk runs first, so deletes and property changes come out in depth-first
            // base-tree order before any creates.
            HandleBaseObject(diffs, baseContents, newObjects);
            HandleNewObjects(diffs, baseObjects, newObjects);

            return diffs;
        }

        /// <summary>
        /// Recursion continues into the children of a deleted object too, so each contained object
        /// is checked on its own and, when also absent, gets its own DeleteItem.
        /// </summary>
        private void HandleBaseObject(List<DiffItem> diffs, MprObject baseObj, Dictionary<Guid, MprObject> newObjects)
        {
            MprObject newObj = newObjects.GetOrDefault(baseObj.ID);

            if (newObj == null)
            {
                // Object was deleted
                diffs.Add(new DeleteItem(baseObj.ID));
            }
            else
            {
                DiffObjects(diffs, baseObj, newObj);
            }

            foreach (MprObject child in baseObj.GetContainedObjects())
            {
                HandleBaseObject(diffs, child, newObjects);
            }
        }

        private static void DiffObjects(List<DiffItem> diffs, MprObject baseObj, MprObject newObj)
        {
            // An object found in both trees must keep its type and its set of property names, in
            // any order; both are checked as preconditions before any property is compared.
            Validate.Precondition(baseObj.Type == newObj.Type,
                "Objects with ID " + baseObj.ID + " are not of the same type");

            List<string> baseNames = baseObj.Properties.ConvertAll(p => p.Name);
            List<string> newNames = newObj.Properties.ConvertAll(p => p.Name);

            Validate.Precondition(
                EnumerableUtil.UnorderedEquals(baseNames, newNames),
                "Objects with ID " + baseObj.ID + " of type " + baseObj.Type +
                " do not have the same properties. baseNames = " + baseNames.CommaSeparated() + "; newNames = " +
                newNames.CommaSeparated());

            foreach (MprProperty baseProperty in baseObj.Properties)
            {
                if (baseProperty.IsList)
                {
                    DiffListProperty(diffs, baseObj, newObj, baseProperty);
                }
                else
                {
                    DiffSingularProperty(diffs, baseObj, newObj, baseProperty);
                }
            }
        }

        private static void DiffListProperty(List<DiffItem> diffs, MprObject baseObj, MprObject newObj, MprProperty property)
        {
            if (property.IsPrimitive)
            {
                var baseValues = (List<object>)property.Value;
                List<object> newValues = newObj.GetValues(property.Name);

                // Primitive lists are compared element by element in order; any difference, even a
                // pure reorder, stores the complete new list.
                if (!baseValues.SequenceEqual(newValues, new PrimitiveValuesEqualityComparer()))
                {
                    diffs.Add(new ChangePrimitiveListItem(baseObj.ID, property.Name, newValues, baseObj.IndependentProperties));
                }
            }
            else
            {
                List<Guid> baseIDList =
                    ((List<MprObject>)property.Value).ConvertAll(o => o.ID);

                List<Guid> newIDList =
                    newObj.GetObjects(property.Name).ConvertAll(o => o.ID);

                // Object lists are compared only by the order of their child IDs.
                if (!baseIDList.SequenceEqual(newIDList))
                {
                    // Example: base [A, B, C] and new [C, A, D] give added [D], removed [B] and
                    // final [C, A, D]; base [A, B] and new [B, A] give empty added and removed
                    // lists with final [B, A].
                    List<Guid> added = newIDList.FindAll(i => !baseIDList.Contains(i));
                    List<Guid> removed = baseIDList.FindAll(i => !newIDList.Contains(i));

                    diffs.Add(new ChangeObjectListItem(baseObj.ID, property.Name, property.IsMergeable, added, removed, newIDList, baseObj.IndependentProperties));
                }
            }
        }

        private static void DiffSingularProperty(List<DiffItem> diffs, MprObject baseObj, MprObject newObj, MprProperty property)
        {
            if (property.IsPrimitive)
            {
                object baseValue = property.Value;
                object newValue = newObj.GetValue(property.Name);

                if (!PrimitiveValuesEqual(baseValue, newValue))
                {
                    diffs.Add(new ChangePrimitiveValueItem(baseObj.ID, property.Name, newValue, property.IsMergeable, baseObj.IndependentProperties));
                }
            }
            else
            {
                var baseChild = (MprObject)property.Value;
                MprObject newChild = newObj.GetObject(property.Name);

                // Object values count as unchanged when both are null or both have the same ID;
                // the children's contents are not compared here.
                bool same = (baseChild == null && newChild == null)
                            || (baseChild != null && newChild != null && baseChild.ID == newChild.ID);

                if (!same)
                {
                    // Guid.Empty records that the property was cleared, so base child X with a
                    // null new value yields NewValueID Guid.Empty.
                    diffs.Add(new ChangeObjectValueItem(baseObj.ID, property.Name, newChild == null ? Guid.Empty : newChild.ID, baseObj.IndependentProperties));
                }
            }
        }

        private static bool PrimitiveValuesEqual(object baseValue, object newValue)
        {
            // The issue here is that byte[] only provides an object equality operator
            if (baseValue is byte[] && newValue is byte[])
            {
                // Both values are byte arrays here, so they are compared by content.
                return ((byte[])baseValue).SequenceEqual((byte[])newValue);
            }

            // Here null equals only null, and a byte array compared with a non-array value falls
            // through to Object.Equals.
            return Object.Equals(baseValue, newValue);
        }

        private void HandleNewObjects(List<DiffItem> diffs, Dictionary<Guid, MprObject> baseObjects, Dictionary<Guid, MprObject> newObjects)
        {
            // IDs present in both dictionaries were already handled by the base walk, so only
            // new-only IDs produce CreateItem entries, in dictionary enumeration order.
            foreach (KeyValuePair<Guid, MprObject> pair in newObjects)
            {
                if (!baseObjects.ContainsKey(pair.Key))
                {
                    // This object is new and was not just moved
                    MprObject newObj = pair.Value;
                    diffs.Add(new CreateItem(newObj.ID, newObj.Type, GetChangeItemsForNewObject(newObj)));
                }
            }
        }

        /// <summary>
        /// Describes a created object as one change item per property carrying its full current
        /// value: primitives as values, object lists as empty added and removed lists with the full
        /// ID order, and single objects by ID, or Guid.Empty when null.
        /// </summary>
        private static List<ChangeItem> GetChangeItemsForNewObject(MprObject newObj)
        {
            var items = new List<ChangeItem>();

            foreach (MprProperty property in newObj.Properties)
            {
                if (property.IsList)
                {
                    if (property.IsPrimitive)
                    {
                        items.Add(new ChangePrimitiveListItem(newObj.ID, property.Name, (List<object>)property.Value, newObj.IndependentProperties));
                    }
                    else
                    {
                        items.Add(
                            new ChangeObjectListItem(
                                newObj.ID,
                                property.Name,
                                property.IsMergeable,
                                new List<Guid>(),    // AddedItemIDs
                                new List<Guid>(),    // RemovedItemIDs
                                ((List<MprObject>)property.Value).ConvertAll(o => o.ID)
                                , newObj.IndependentProperties));
                    }
                }
                else
                {
                    if (property.IsPrimitive)
                    {
                        items.Add(new ChangePrimitiveValueItem(newObj.ID, property.Name, property.Value, property.IsMergeable, newObj.IndependentProperties));
                    }
                    else
                    {
                        items.Add(
                            new ChangeObjectValueItem(
                                newObj.ID,
                                property.Name,
                                property.Value == null ? Guid.Empty : ((MprObject)property.Value).ID,
                                newObj.IndependentProperties));
                    }
                }
            }

            return items;
        }
    }
}
