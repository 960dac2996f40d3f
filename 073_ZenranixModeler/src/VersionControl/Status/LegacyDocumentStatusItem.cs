/*
 * Holds the version-control status of one storage object at document level: a head, mine and new
 * status plus a list of per-property details. Two public constructors cover the two cases: one
 * sets only the new status, the other sets head and mine, and the statuses not given become None.
 * Equality and hashing use the three statuses and the object's ID, not the property details.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class LegacyDocumentStatusItem
    {
        public LegacyDocumentStatusItem(IStorageObject obj, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems = null)
            : this(obj, DocumentStatusKind.None, DocumentStatusKind.None, newStatus, objectStatusItems)
        {
        }

        public LegacyDocumentStatusItem(IStorageObject obj, DocumentStatusKind headStatus, DocumentStatusKind mineStatus, IEnumerable<ObjectStatusItem> objectStatusItems = null)
            : this(obj, headStatus, mineStatus, DocumentStatusKind.None, objectStatusItems)
        {
        }

        private LegacyDocumentStatusItem(IStorageObject obj, DocumentStatusKind headStatus, DocumentStatusKind mineStatus, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems)
        {
            Object = obj;
            HeadStatus = headStatus;
            MineStatus = mineStatus;
            NewStatus = newStatus;
            // Always a fresh list, so a null argument gives an empty list and the caller's
            // sequence is copied, not kept.
            ObjectStatusItems = new List<ObjectStatusItem>();
            if (objectStatusItems != null)
            {
                ObjectStatusItems.AddRange(objectStatusItems);
            }
        }

        public IStorageObject Object { get; }

        /// <summary>
        /// Set of object-specific status items should maybe be revised
        /// once Workcopy structure types are more uniform than they are currently
        /// and once we have a unified resolving strategy.
        /// </summary>
        public List<ObjectStatusItem> ObjectStatusItems { get; }

        public DocumentStatusKind HeadStatus { get; }

        public DocumentStatusKind MineStatus { get; }

        public DocumentStatusKind NewStatus { get; }

        public bool Equals(LegacyDocumentStatusItem other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Object must be non-null on both sides, since its ID is read without a check.
            return Equals(other.HeadStatus, HeadStatus) && Equals(other.MineStatus, MineStatus) && Equals(other.NewStatus, NewStatus) && Equals(other.Object.ID, Object.ID);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact type check: an instance of a subclass never equals a LegacyDocumentStatusItem
            // here.
            if (obj.GetType() != typeof (LegacyDocumentStatusItem))
            {
                return false;
            }
            return Equals((LegacyDocumentStatusItem) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds the same four values that Equals compares, each step multiplying by 397
                // and XORing; unchecked lets the multiply wrap.
                var result = HeadStatus.GetHashCode();
                result = (result*397) ^ MineStatus.GetHashCode();
                result = (result*397) ^ NewStatus.GetHashCode();
                result = (result*397) ^ Object.ID.GetHashCode();
                return result;
            }
        }
    }
}
