/*
 * Records that an object-valued list property of one object changed, holding the IDs added, the
 * IDs removed and the full resulting ID order. Equality compares the ID, property name,
 * mergeability and all three lists in order; the independent-properties flag takes no part in
 * Equals or GetHashCode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff
{
    public class ChangeObjectListItem : ChangeItem
    {
        public ChangeObjectListItem(Guid id, string propertyName, bool isMergeable, List<Guid> addedItemIDs, List<Guid> removedItemIDs, List<Guid> finalItemIDs, bool independentProperties = false)
            : base(id, propertyName, isMergeable, independentProperties)
        {
            AddedItemIDs = addedItemIDs;
            RemovedItemIDs = removedItemIDs;
            FinalItemIDs = finalItemIDs;
        }

        public List<Guid> AddedItemIDs { get; private set; }
        public List<Guid> RemovedItemIDs { get; private set; }
        public List<Guid> FinalItemIDs { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ChangeObjectListItem;

            if (other == null)
            {
                return false;
            }

            return ID == other.ID
                   && PropertyName == other.PropertyName
                   && IsMergeable == other.IsMergeable
                   && AddedItemIDs.SequenceEqual(other.AddedItemIDs)
                   && RemovedItemIDs.SequenceEqual(other.RemovedItemIDs)
                   && FinalItemIDs.SequenceEqual(other.FinalItemIDs);
        }

        public override int GetHashCode()
        {
            // XOR ignores element order, so lists that are equal by SequenceEqual always hash
            // alike and the hash stays consistent with Equals, while reordered lists also share a
            // hash.
            int hash = ID.GetHashCode() ^ PropertyName.GetHashCode() ^ IsMergeable.GetHashCode();
            AddedItemIDs.ForEach(i => hash = hash ^ i.GetHashCode());
            RemovedItemIDs.ForEach(i => hash = hash ^ i.GetHashCode());
            FinalItemIDs.ForEach(i => hash = hash ^ i.GetHashCode());
            return hash;
        }

        public override string ToString()
        {
            // Added IDs follow '+', removed IDs follow '-', and the final order comes last in
            // brackets; the mergeable tag appears only when IsMergeable is true.
            return string.Format("ChangeObjectList {0} {1}{2} +[{3}] -[{4}] [{5}]", ID, PropertyName,
                IsMergeable ? " (mergeable)" : "", AddedItemIDs.CommaSeparated(), RemovedItemIDs.CommaSeparated(),
                FinalItemIDs.CommaSeparated());
        }
    }
}
