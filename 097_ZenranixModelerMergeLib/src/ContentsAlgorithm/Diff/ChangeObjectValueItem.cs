/*
 * Records that a single object-valued property of one object now points at the object with
 * NewValueID, where Differ passes Guid.Empty when the new value is null. IsMergeable is always
 * false, and equality covers only the ID, property name and NewValueID.
 */
using System;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff
{
    public class ChangeObjectValueItem : ChangeItem
    {
        public ChangeObjectValueItem(Guid id, string propertyName, Guid newValueID, bool independentProperties = false)
            : base(id, propertyName, false, independentProperties)
        {
            NewValueID = newValueID;
        }

        public Guid NewValueID { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ChangeObjectValueItem;

            if (other == null)
            {
                return false;
            }

            return ID == other.ID
                && PropertyName == other.PropertyName
                && NewValueID == other.NewValueID;
        }

        public override int GetHashCode()
        {
            // Built from exactly the three values that Equals compares, so equal items hash alike.
            return ID.GetHashCode() ^ PropertyName.GetHashCode() ^ NewValueID.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("ChangeObjectValue {0} {1} {2}", ID, PropertyName, NewValueID);
        }
    }
}
