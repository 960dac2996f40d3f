/*
 * Describes a change to a property that holds a list of object references: the new ordered list of
 * Guids, plus the objects created into that list and the ones deleted from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class ObjectListPropertyChange : PropertyChange
    {
        private readonly IReadOnlyList<Guid> newIDs;

        public ObjectListPropertyChange(string propertyName, IReadOnlyList<Guid> newIDs) : base(propertyName)
        {
            this.newIDs = newIDs;
            // This shorter form starts with empty create and delete lists, never null.
            CreateItems = new List<ObjectCreateItem>();
            DeleteItems = new List<ObjectDeleteItem>();
        }

        /// <summary>
        /// The form the builder gives: the objects created in the list and the ones deleted from it.
        /// </summary>
        public ObjectListPropertyChange(string propertyName, IReadOnlyList<Guid> newIDs, List<ObjectCreateItem> createItems, List<ObjectDeleteItem> deleteItems) : base(propertyName)
        {
            this.newIDs = newIDs;
            CreateItems = createItems;
            DeleteItems = deleteItems;
        }

        public IReadOnlyList<Guid> NewIDs => this.newIDs;

        public List<ObjectCreateItem> CreateItems { get; }

        public List<ObjectDeleteItem> DeleteItems { get; }

        /// <summary>
        /// Equal only to another list change on the same property with the same Guids in the same
        /// order, so [a,b] and [b,a] differ. Create and delete items are not compared.
        /// </summary>
        public override bool IsEqual(PropertyChange change) =>
            change is ObjectListPropertyChange occ && string.Equals(this.PropertyName, occ.PropertyName) &&
            this.newIDs.SequenceEqual(occ.newIDs);
    }
}
