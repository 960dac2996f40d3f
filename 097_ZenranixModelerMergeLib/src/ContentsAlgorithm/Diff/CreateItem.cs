/*
 * Records that an object of the given type was created, bundling one change item per property so
 * the new object's whole state travels with it. Equality and hashing cover the ID, type name and
 * change items, with each item's own Equals deciding each pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff
{
    public class CreateItem : DiffItem
    {
        public CreateItem(Guid id, string type, List<ChangeItem> changeItems)
            : base(id)
        {
            Type = type;
            ChangeItems = changeItems;
        }

        /// <summary>
        /// Copies the params array into a fresh list, so later edits to the array do not reach
        /// ChangeItems.
        /// </summary>
        public CreateItem(Guid id, string type, params ChangeItem[] changeItems)
            : this(id, type, new List<ChangeItem>(changeItems))
        {
        }

        public string Type { get; private set; }
        public List<ChangeItem> ChangeItems { get; private set; }

        public override bool Equals(object obj)
        {
            var other = obj as CreateItem;

            if (other == null)
            {
                return false;
            }

            // The change items must match in the same order; the same items in another order are
            // unequal.
            return ID == other.ID
                && Type == other.Type
                && ChangeItems.SequenceEqual(other.ChangeItems);
        }

        public override int GetHashCode()
        {
            int hash = ID.GetHashCode() ^ Type.GetHashCode();

            ChangeItems.ForEach(i => hash = hash ^ i.GetHashCode());
            return hash;
        }

        public override string ToString()
        {
            return string.Format("Create {0} {1}\r\n[{2}\r\n]", ID, Type, ChangeItems.Separated("\r\n"));
        }
    }
}
