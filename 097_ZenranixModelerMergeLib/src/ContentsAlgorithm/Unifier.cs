/*
 * Pairs objects in the new tree with base objects that sit in the same place but carry a different
 * ID, then rewrites the new tree so each paired object takes its base ID. FillUnificationTable
 * builds the pairing by walking down from objects whose IDs exist in both trees, and
 * UpdateNewContents applies it to object IDs and to pointer values. The dictionaries are built
 * once in the constructor, so the rewrite looks up each new object by its ID from before
 * unification. Unify must run the two steps in that order, since the rewrite reads the finished
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm
{
    public class Unifier
    {
        private readonly Dictionary<Guid, MprObject> baseObjects;
        private readonly Dictionary<Guid, MprObject> newObjects;
        /// <summary>
        /// Maps a new-only object ID to the base-only ID it takes over.
        /// </summary>
        private readonly Dictionary<Guid, Guid> unificationTable = new Dictionary<Guid, Guid>();

        public Unifier(MprObject baseContents, MprObject newContents)
        {
            baseObjects = baseContents.CreateDictionary();
            newObjects = newContents.CreateDictionary();
        }

        public void Unify()
        {
            FillUnificationTable();
            UpdateNewContents();
        }

        private class WorkItem
        {
            public WorkItem(MprObject baseObject, MprObject newObject)
            {
                BaseObject = baseObject;
                NewObject = newObject;
            }

            public MprObject BaseObject { get; private set; }
            public MprObject NewObject { get; private set; }
        }

        private void FillUnificationTable()
        {
            var workQueue = new Queue<WorkItem>();

            // Seeds the search with every object whose ID exists in both trees.
            foreach (Guid id in baseObjects.Keys.Intersect(newObjects.Keys))
            {
                workQueue.Enqueue(new WorkItem(baseObjects[id], newObjects[id]));
            }

            while (workQueue.Count > 0)
            {
                WorkItem workItem = workQueue.Dequeue();
                MprObject currentBaseObject = workItem.BaseObject;
                MprObject currentNewObject = workItem.NewObject;
                // Only single object-valued properties are followed; lists are never unified. A
                // pair qualifies when the base child's ID is missing from the new tree, the new
                // child's ID is missing from the base tree, and both have the same type, e.g. base
                // parent P holding child b and new P holding child n of the same type adds n
                // mapped to b.
                foreach (string propertyName in currentBaseObject.Properties.Where(p => !p.IsList && !p.IsPrimitive).Select(p => p.Name))
                {
                    MprObject childBaseObject = currentBaseObject.GetObject(propertyName);
                    if (childBaseObject == null || newObjects.ContainsKey(childBaseObject.ID))
                    {
                        continue;
                    }
                    MprObject childNewObject = currentNewObject.GetObject(propertyName);

                    if (childNewObject == null)
                    {
                        continue;
                    }

                    if (baseObjects.ContainsKey(childNewObject.ID))
                    {
                        continue;
                    }

                    if (childBaseObject.Type != childNewObject.Type)
                    {
                        continue;
                    }

                    // OK, this looks like a safe unification
                    unificationTable.Add(childNewObject.ID, childBaseObject.ID);
                    // The paired children are queued so their own single-object properties are
                    // searched next, letting a replaced subtree unify level by level.
                    workQueue.Enqueue(new WorkItem(childBaseObject, childNewObject));
                }
            }
        }

        private void UpdateNewContents()
        {
            foreach (MprObject newObject in newObjects.Values)
            {
                if (unificationTable.ContainsKey(newObject.ID))
                {
                    newObject.ID = unificationTable[newObject.ID];
                }

                foreach (MprProperty updatableProperty in newObject.Properties.Where(p => p.IsPointer))
                {
                    if (updatableProperty.IsList)
                    {
                        var updatableValue = (List<object>)updatableProperty.Value;
                        for (int i = 0; i < updatableValue.Count; i++)
                        {
                            var originalValue = (Guid)updatableValue[i];
                            // Pointer values are GUIDs; any value not in the table is kept as is.
                            updatableValue[i] = unificationTable.GetOrDefault(originalValue, originalValue);
                        }
                    }
                    else
                    {
                        var originalValue = (Guid)updatableProperty.Value;
                        updatableProperty.Value = unificationTable.GetOrDefault(originalValue, originalValue);
                    }
                }
            }
        }
    }
}
