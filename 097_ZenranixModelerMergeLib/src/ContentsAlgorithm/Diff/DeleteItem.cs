/*
 * Records that the object with the given ID is gone from the new contents; two delete items are
 * equal exactly when their IDs match, and the hash is the ID's hash.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff
{
    public class DeleteItem : DiffItem
    {
        public DeleteItem(Guid id) : base(id)
        {
        }

        public override bool Equals(object obj)
        {
            var other = obj as DeleteItem;

            if (other == null)
            {
                return false;
            }

            return ID == other.ID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("Delete {0}", ID);
        }
    }
}
