/*
 * Holds the version-control status of one document object as three status kinds (head, mine and
 * new) plus per-property status items. One public constructor sets only the new status and the
 * other sets the head and mine pair, leaving the rest None. Equality and hashing use the three
 * statuses and the storage ID of the object, not the property items.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class LegacyDocumentStatusItem
    {
        public LegacyDocumentStatusItem(IDocumentObject obj, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems = null)
            : this(obj, DocumentStatusKind.None, DocumentStatusKind.None, newStatus, objectStatusItems)
        {
        }

        public LegacyDocumentStatusItem(IDocumentObject obj, DocumentStatusKind headStatus, DocumentStatusKind mineStatus, IEnumerable<ObjectStatusItem> objectStatusItems = null)
            : this(obj, headStatus, mineStatus, DocumentStatusKind.None, objectStatusItems)
        {
        }

        private LegacyDocumentStatusItem(IDocumentObject obj, DocumentStatusKind headStatus, DocumentStatusKind mineStatus, DocumentStatusKind newStatus, IEnumerable<ObjectStatusItem> objectStatusItems)
        {
            Object = obj;
            HeadStatus = headStatus;
            MineStatus = mineStatus;
            NewStatus = newStatus;
            // Always a fresh list, even when objectStatusItems is null, so ObjectStatusItems is
            // never null; the passed items are copied into it rather than the sequence being kept.
            ObjectStatusItems = new List<ObjectStatusItem>();
            if (objectStatusItems != null)
                ObjectStatusItems.AddRange(objectStatusItems);
        }

        public IDocumentObject Object { get; }

        public List<ObjectStatusItem> ObjectStatusItems { get; }

        public DocumentStatusKind HeadStatus { get; }

        public DocumentStatusKind MineStatus { get; }

        public DocumentStatusKind NewStatus { get; }

        public bool Equals(LegacyDocumentStatusItem other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Both Objects must implement IStorageObject, or the casts throw InvalidCastException;
            // ObjectStatusItems take no part in the comparison.
            return Equals(other.HeadStatus, HeadStatus)
                && Equals(other.MineStatus, MineStatus)
                && Equals(other.NewStatus, NewStatus)
                && Equals(((IStorageObject)other.Object).ID, ((IStorageObject)Object).ID);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Exact type check, so an instance of a subclass never equals an instance of this
            // class through this override.
            if (obj.GetType() != typeof(LegacyDocumentStatusItem))
                return false;
            return Equals((LegacyDocumentStatusItem)obj);
        }

        public override int GetHashCode()
        {
            // Combines the same fields Equals compares using multiply-by-397 and XOR, and
            // unchecked lets the multiplication wrap on overflow instead of throwing.
            unchecked
            {
                int result = HeadStatus.GetHashCode();
                result = (result * 397) ^ MineStatus.GetHashCode();
                result = (result * 397) ^ NewStatus.GetHashCode();
                result = (result * 397) ^ ((IStorageObject)Object).ID.GetHashCode();
                return result;
            }
        }
    }
}
