/*
 * Applies a sequence of diff items in place to an MprObject tree. New objects are created first,
 * then their properties are filled, and then property changes are written onto objects.
 * Object-valued changes carry IDs rather than objects. GetValue resolves those IDs through one
 * Guid-keyed dictionary of all objects, so a reference can point at any object in the base or in
 * the diff.
 */
using Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff;
using Zenranix.Modeler.Storage.Mpr;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm
{
    public static class Applier
    {
        public static void Apply(MprObject baseContents, IEnumerable<DiffItem> diffs)
        {
            var allObjects = baseContents.CreateDictionary();
            // Guid.Empty maps to null, so an object reference with an empty ID resolves to a null
            // value instead of a missing key.
            allObjects.Add(Guid.Empty, null);

            // Every object is created before any property is set, so a new object can refer to
            // another new object listed after it. A repeated ID makes Dictionary.Add throw.
            foreach (var createItem in diffs.OfType<CreateItem>())
            {
                var mprObject = new MprObject(createItem.ID, createItem.Type); 
                allObjects.Add(createItem.ID, mprObject);
            }

            foreach (var createItem in diffs.OfType<CreateItem>())
            {
                foreach (var changeItem in createItem.ChangeItems)
                {
                    var isMergeableObjectList = changeItem is ChangeObjectListItem && ((ChangeObjectListItem)changeItem).IsMergeable;
                    allObjects[createItem.ID].AddProperty(changeItem.PropertyName, isMergeableObjectList, GetValue(allObjects, changeItem));
                }
            }

            foreach (var changeItem in diffs.OfType<ChangeItem>())
            {
                var value = GetValue(allObjects, changeItem);
                allObjects[changeItem.ID][changeItem.PropertyName] = value;
            }
        }

        private static object GetValue(Dictionary<Guid, MprObject> allObjects, ChangeItem changeItem)
        {
            object result;

            if (changeItem is ChangePrimitiveValueItem)
            {
                result = ((ChangePrimitiveValueItem)changeItem).NewValue;
            }
            else if (changeItem is ChangePrimitiveListItem)
            {
                result = ((ChangePrimitiveListItem)changeItem).NewValues;
            }
            else if (changeItem is ChangeObjectValueItem)
            {
                result = allObjects[((ChangeObjectValueItem)changeItem).NewValueID];
            }
            else
            {
                // The order of FinalItemIDs is kept, and an unknown ID throws
                // KeyNotFoundException. Any item type not matched above fails this cast.
                result = ((ChangeObjectListItem)changeItem).FinalItemIDs.ConvertAll(i => allObjects[i]);
            }
            return result;
        }
    }
}
