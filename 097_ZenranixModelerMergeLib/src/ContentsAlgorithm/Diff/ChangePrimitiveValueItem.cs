/*
 * Records that a single primitive property of one object takes NewValue, which may be null. Unlike
 * the primitive list change, mergeability can be set by the caller and defaults to false.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff
{
    public class ChangePrimitiveValueItem : ChangeItem
    {
        public ChangePrimitiveValueItem(Guid id, string propertyName, object newValue, bool isMergeable = false, bool independentProperties = false)
            : base(id, propertyName, isMergeable, independentProperties)
        {
            NewValue = newValue;
        }

        public object NewValue { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ChangePrimitiveValueItem;

            if (other == null)
            {
                return false;
            }

            // IsMergeable and the independent-properties flag do not take part in equality, so two
            // items differing only in those compare equal.
            return ID == other.ID
                && PropertyName == other.PropertyName
                && Object.Equals(NewValue, other.NewValue);
        }

        public override int GetHashCode()
        {
            // A null NewValue hashes as zero, since Equals accepts null through Object.Equals.
            return ID.GetHashCode() ^ PropertyName.GetHashCode() ^ (NewValue == null ? 0 : NewValue.GetHashCode());
        }

        public override string ToString()
        {
            // A null NewValue prints as an empty string.
            return string.Format("ChangePrimitiveValue {0} {1} {2}", ID, PropertyName, NewValue);
        }
    }
}
