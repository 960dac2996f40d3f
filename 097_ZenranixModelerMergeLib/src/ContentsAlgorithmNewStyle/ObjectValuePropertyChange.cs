/*
 * Describes a change to a property that holds a single object reference: the new Guid, with an
 * optional created object and an optional deleted one.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class ObjectValuePropertyChange : PropertyChange
    {
        private readonly Guid newID;

        /// <summary>
        /// This form leaves CreateItem and DeleteItem at their default values.
        /// </summary>
        public ObjectValuePropertyChange(string propertyName, Guid newID) : base(propertyName)
        {
            this.newID = newID;
        }

        /// <summary>
        /// The form the builder gives: the object created in the property and the one deleted from it.
        /// </summary>
        public ObjectValuePropertyChange(string propertyName, Guid newID, Option<ObjectCreateItem> createItem, Option<ObjectDeleteItem> deleteItem) : this(propertyName, newID)
        {
            CreateItem = createItem;
            DeleteItem = deleteItem;
        }

        public Guid NewID => this.newID;

        public Option<ObjectCreateItem> CreateItem { get; }

        public Option<ObjectDeleteItem> DeleteItem { get; }

        /// <summary>
        /// Equality looks only at the property name and the new Guid, so two changes that differ
        /// only in their create or delete items count as equal.
        /// </summary>
        public override bool IsEqual(PropertyChange change) =>
            change is ObjectValuePropertyChange occ && string.Equals(this.PropertyName, occ.PropertyName) &&
            newID == occ.newID;
    }
}
