/*
 * Describes the deletion of an object by Guid, together with the delete items nested under it,
 * forming a tree. IsEqual and the static EqualityComparer call each other, so two items are equal
 * only when their whole trees match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class ObjectDeleteItem
    {
        #region --- Properties ---

        private readonly Guid id;
        private readonly IReadOnlyList<ObjectDeleteItem> deletedItems;

        public ObjectDeleteItem(Guid id, IReadOnlyList<ObjectDeleteItem> deletedItems)
        {
            this.id = id;
            this.deletedItems = deletedItems;
        }

        public Guid ID
        {
            get { return id; }
        }

        public IReadOnlyList<ObjectDeleteItem> DeletedItems
        {
            get { return deletedItems; }
        }

        #endregion

        #region --- Member functions ---

        public bool IsEqual(ObjectDeleteItem other)
        {
            // The comparison is recursive and order-sensitive: A with children [B, C] differs from
            // A with [C, B], and each child's own children are compared the same way.
            return other != null
                   && id == other.id
                   && deletedItems.SequenceEqual(other.deletedItems, EqualityComparer);
        }

        #endregion

        #region --- Equality comparer ---

        public static IEqualityComparer<ObjectDeleteItem> EqualityComparer { get; } =
            new GenericEqualityComparer<ObjectDeleteItem>((di1, di2) => di1.IsEqual(di2), null);

        #endregion
    }
}
