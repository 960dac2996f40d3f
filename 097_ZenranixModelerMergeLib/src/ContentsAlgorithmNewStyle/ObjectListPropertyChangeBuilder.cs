/*
 * Accumulates the parts of an object-list property change before creating it: the property name
 * fixed at construction, an optional list of new IDs, and any create and delete items. Each
 * mutator returns the builder for chaining and sets HasChanges, so HasChanges reports whether any
 * mutator has run. Build hands everything to an ObjectListPropertyChange.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    internal class ObjectListPropertyChangeBuilder
    {
        private readonly string propertyName;
        /// <summary>
        /// Stays null unless SetNewIDs is called, and Build passes it on as is.
        /// </summary>
        private IReadOnlyList<Guid> newIDs;
        private readonly List<ObjectCreateItem> createItems;
        private readonly List<ObjectDeleteItem> deleteItems;

        public ObjectListPropertyChangeBuilder(string propertyName)
        {
            this.propertyName = propertyName;
            createItems = new List<ObjectCreateItem>();
            deleteItems = new List<ObjectDeleteItem>();
        }

        public ObjectListPropertyChangeBuilder SetNewIDs(IReadOnlyList<Guid> values)
        {
            newIDs = values;
            HasChanges = true;
            return this;
        }

        public ObjectListPropertyChangeBuilder AddCreateItem(ObjectCreateItem createItem)
        {
            createItems.Add(createItem);
            HasChanges = true;
            return this;
        }

        public ObjectListPropertyChangeBuilder AddCreateItems(IReadOnlyList<ObjectCreateItem> additionalCreateItems)
        {
            createItems.AddRange(additionalCreateItems);
            // HasChanges becomes true even when the added list is empty.
            HasChanges = true;
            return this;
        }

        public ObjectListPropertyChangeBuilder AddDeleteItem(ObjectDeleteItem deleteItem)
        {
            deleteItems.Add(deleteItem);
            HasChanges = true;
            return this;
        }

        public bool HasChanges { get; private set; }

        public ObjectListPropertyChange Build()
        {
            return new ObjectListPropertyChange(propertyName, newIDs, createItems, deleteItems);
        }
    }
}
