/*
 * Collects the parts of a change to a property that holds a single object reference: the property
 * name and new ID are fixed at construction, while an object to create and an object to delete are
 * optional. Both start as None, each setter replaces any earlier value, and Build passes all four
 * to ObjectValuePropertyChange.
 */
using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class ObjectValuePropertyChangeBuilder
    {
        private readonly string propertyName;
        private readonly Guid newID;
        private Option<ObjectCreateItem> objectCreateItem;
        private Option<ObjectDeleteItem> objectDeleteItem;

        public ObjectValuePropertyChangeBuilder(string propertyName, Guid newID)
        {
            this.propertyName = propertyName;
            this.newID = newID;
            objectCreateItem = Option.None;
            objectDeleteItem = Option.None;
        }

        public ObjectValuePropertyChangeBuilder SetCreateItem(ObjectCreateItem createItem)
        {
            objectCreateItem = new Option<ObjectCreateItem>(createItem);
            return this;
        }

        public ObjectValuePropertyChangeBuilder SetDeleteItem(ObjectDeleteItem deleteItem)
        {
            objectDeleteItem = new Option<ObjectDeleteItem>(deleteItem);
            return this;
        }

        public ObjectValuePropertyChange Build()
        {
            return new ObjectValuePropertyChange(propertyName, newID, objectCreateItem, objectDeleteItem);
        }
    }
}
