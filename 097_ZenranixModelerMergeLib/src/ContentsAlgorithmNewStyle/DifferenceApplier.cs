using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using static MoreLinq.Extensions.DistinctByExtension; // DistinctBy on net48

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class DifferenceApplier
    {
        public void Apply(MprObject baseContents, IReadOnlyList<IDifference> differences)
        {
            var allObjects = baseContents.CreateDictionary();

            // Guid.Empty maps to null, so an empty reference in a difference resolves to null
            // instead of throwing a missing-key error.
            allObjects.Add(Guid.Empty, null); // "" points to this

            // The creates run as a separate pass before everything else, so any later difference
            // can reference a created object whatever order the differences come in.
            var creates = differences.OfType<ObjectCreateDifference>();

            // First round: create
            // This way, we the second round doesn't have to worry about untouched objects referencing to created ones
            // (in case parsing of the diffs happens in a different order)
            foreach (var difference in creates)
            {
                CreateEmptyObjects(allObjects, difference);
            }

            // Second round: basically everything
            foreach (var difference in differences)
            {
                ApplyOne(allObjects, difference);
            }

            // Adds run last, after the removes and reorders, because they are positioned relative
            // to the entries that remain in the list.
            var adds = differences.OfType<MergeableListAddDifference>();
            ApplyMergeableListAdds(allObjects, adds);
        }

        /// <summary>
        /// Any ID a difference names must already be in the dictionary, otherwise the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private static void ApplyOne(Dictionary<Guid, MprObject> allObjects, IDifference difference)
        {
            if (difference is PropertyChangeDifference pcd)
            {
                var item = allObjects[pcd.ID];
                var isMergeable = pcd.PropertyKind == PropertyKind.MergeablePrimitive;
                item.SetProperty(pcd.PropertyName, isMergeable, GetPropertyValue(allObjects, pcd.NewValue));
            }
            else if (difference is MergeableListRemoveDifference mlrd)
            {
                // Every entry with the removed ID is taken out; if there is no such entry, the
                // list is left unchanged.
                var owner = allObjects[mlrd.ID];
                var list = owner.GetObjects(mlrd.PropertyName);
                // Note: assume that the removed object does NOT have any "relevant properties" inside, in which case what happens for the inside objects is kind of unspecified
                // I have not found this to be happening in practice so far; in theory, it could but would be a partial deletion of a list which I feel sketchy about
                list.RemoveAll(obj => obj.ID == mlrd.RemovedID);
            }
            else if (difference is MergeableListReorderDifference mlod)
            {
                var owner = allObjects[mlod.ID];
                var contextList = owner.GetObjects(mlod.PropertyName).Select(o => o.ID).ToList();
                var finalList = mlod.FinalList.IDs;

                var newItems = contextList.Except(finalList);
                var reorderedAsked = finalList.Intersect(contextList);
                var appliedReorder = reorderedAsked.Concat(newItems).ToList();

                // Entries present now but absent from FinalList keep their relative order and go
                // to the end; IDs in FinalList that are no longer present are dropped. Example:
                // current [A,B,C,D], final [C,E,A] gives [C,A,B,D].
                owner[mlod.PropertyName] = GetPropertyValue(allObjects, new ObjectList(appliedReorder));
            }
            else
            {
                // Not handled: already done
                // - ObjectCreateDifference
            }
        }

        /// <summary>
        /// A repeated create with the same ID and type is ignored. The same ID with a different
        /// type throws, and the created object starts with no properties set.
        /// </summary>
        private static void CreateEmptyObjects(IDictionary<Guid, MprObject> allObjects, ObjectCreateDifference difference)
        {
            var existing = allObjects.GetOrDefault(difference.ID);

            if (existing == null)
            {
                var newObject = new MprObject(difference.ID, difference.Type);
                allObjects.Add(difference.ID, newObject);
            }
            else if (existing.Type != difference.Type)
            {
                throw new InvalidOperationException($"Two creates with same Guid ({difference.ID}) but different types: {difference.Type}, {existing.Type}");
            }
        }

        private static void ApplyMergeableListAdds(IReadOnlyDictionary<Guid, MprObject> allObjects, IEnumerable<MergeableListAddDifference> adds)
        {
            // Apply adds grouped by (object, property), so the following are grouped properly
            foreach (var addsForProperty in adds.GroupBy(d => (d.ID, d.PropertyName)))
            {
                var list = allObjects[addsForProperty.Key.ID].GetObjects(addsForProperty.Key.PropertyName);

                // For each common previous element, apply changes
                foreach (var addsAfterSameElt in addsForProperty.DistinctBy(d => d.AddedID).GroupBy(d => d.PreviousBaseElementID))
                {
                    int offset;

                    if (addsAfterSameElt.Key == Guid.Empty)
                    {
                        offset = 0;
                    }
                    else
                    {
                        // If the previous element is not in the list, FindIndex returns -1 and the
                        // offset becomes 0, so the entries land at the front.
                        offset = list.FindIndex(o => o.ID == addsAfterSameElt.Key) + 1;
                    }

                    // Ordering by RelativeIndex and incrementing the offset places the block in
                    // the recorded order directly after its neighbour.
                    foreach (var addDifference in addsAfterSameElt.OrderBy(addDifference => addDifference.RelativeIndex))
                    {
                        list.Insert(offset++, allObjects[addDifference.AddedID]);
                    }
                }
            }
        }

        /// <summary>
        /// A list of object IDs becomes a new list of the resolved objects. An ID that is missing
        /// throws, and Guid.Empty becomes a null entry.
        /// </summary>
        private static object GetPropertyValue(Dictionary<Guid, MprObject> allObjects, IPropertyValue propertyValue)
        {
            switch (propertyValue)
            {
                case PrimitiveValue pv:
                    return pv.Value;
                case PrimitiveList pl:
                    return pl.Values;
                case ObjectValue ov:
                    return allObjects[ov.ID];
                case ObjectList ol:
                    return ol.IDs.Select(id => allObjects[id]).ToList();
                default:
                    throw new ArgumentException("Unknown type of property value", nameof(propertyValue));
            }
        }
    }
}
