/*
 * Records that a primitive-valued list property of one object changed, storing the whole new list
 * rather than added and removed entries. IsMergeable is always false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff
{
    public class ChangePrimitiveListItem : ChangeItem
    {
        public ChangePrimitiveListItem(Guid id, string propertyName, List<object> newValues, bool independentProperties = false)
            : base(id, propertyName, false, independentProperties)
        {
            NewValues = newValues;
        }

        public List<object> NewValues { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as ChangePrimitiveListItem;

            if (other == null)
            {
                return false;
            }

            // Elements are compared in order with their own Equals, and the independent-properties
            // flag is left out of equality.
            return ID == other.ID
                   && PropertyName == other.PropertyName
                   && NewValues.SequenceEqual(other.NewValues);
        }

        public override int GetHashCode()
        {
            // Element hashes are XOR-ed, so the result does not depend on element order.
            int hash = ID.GetHashCode() ^ PropertyName.GetHashCode();
            NewValues.ForEach(i => hash = hash ^ i.GetHashCode());
            return hash;
        }

        public override string ToString()
        {
            return string.Format("ChangePrimitiveList {0} {1} [{2}]", ID, PropertyName, NewValues.CommaSeparated());
        }
    }
}
