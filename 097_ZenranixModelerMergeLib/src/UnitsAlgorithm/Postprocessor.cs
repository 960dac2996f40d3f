using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.MergeLib.UnitsAlgorithm
{
    public static class Postprocessor
    {
        private const string MODULES_CONTAINMENT_NAME = "Modules";
        private const string DOCUMENTS_CONTAINMENT_NAME = "Documents";
        private const string FOLDERS_CONTAINMENT_NAME = "Folders";

        /// <summary>
        /// Turns the container marker items into real actions: items to add and items to remove are
        /// collected first and applied after the loop, so the input is never changed while it is
        /// read.
        /// </summary>
        public static IEnumerable<MergeItem> Postprocess(IEnumerable<MergeItem> items, MprInfo headMpr, MprInfo mineMpr)
        {
            var itemsToAdd = new List<MergeItem>();
            var itemsToRemove = new List<MergeItem>();
            foreach (var item in items)
            {
                switch(item.Type)
                {
                    case MergeItemType.AddDeleteContainer:
                        itemsToRemove.Add(item);
                        KeepContainersInMine(items, mineMpr, itemsToAdd, itemsToRemove, item);
                        break;
                    case MergeItemType.DeleteContainerAdd:
                        itemsToRemove.Add(item);
                        AddContainersFromHead(headMpr, mineMpr, itemsToAdd, item);
                        break;
                    case MergeItemType.Conflict when item.Conflict == TreeConflictType.UnitRemovedInHead:
                        KeepContainersInMine(items, mineMpr, itemsToAdd, itemsToRemove, item);
                        RestoreRequiredModuleUnits(mineMpr, item.UnitID, (containedUnitID) => itemsToRemove.Add(new MergeItem(MergeItemType.Delete, containedUnitID)));
                        break;
                    case MergeItemType.Conflict when item.Conflict == TreeConflictType.UnitAddedInHeadAndRemovedInMine:
                        AddContainersFromHead(headMpr, mineMpr, itemsToAdd, item);
                        RestoreRequiredModuleUnits(headMpr, item.UnitID, (containedUnitID) => itemsToAdd.Add(new MergeItem(MergeItemType.AddFromHead, containedUnitID)));
                        break;
                    default:
                        break;
                }
            }

            var result = new List<MergeItem>(items);
            result.AddRange(itemsToAdd);
            // Items are removed by value and after the additions, so removing a delete or an add
            // can also cancel a matching item produced during this pass.
            itemsToRemove.ForEach(i => result.Remove(i));

            // Distinct drops duplicates that arise when several units share a restored container.
            return result.Distinct();
        }

        private static void AddContainersFromHead(MprInfo headMpr, MprInfo mineMpr, List<MergeItem> itemsToAdd, MergeItem item)
        {
            var unitID = item.UnitID;
            while (true)
            {
                var containerID = headMpr.Units[unitID].ContainerID;
                // A unit that is its own container ends the walk, as does a container that still
                // exists in mine.
                if (unitID == containerID || mineMpr.Units.ContainsKey(containerID))
                {
                    break;
                }
                // Container (or container::container) is deleted in mine. Re-add from head
                itemsToAdd.Add(new MergeItem(MergeItemType.AddFromHead, containerID));
                itemsToAdd.Add(new MergeItem(MergeItemType.Conflict, containerID, TreeConflictType.ContainerAddedInHeadAndRemovedInMine));
                RestoreRequiredModuleUnits(headMpr, containerID, (containedUnitID) => itemsToAdd.Add(new MergeItem(MergeItemType.AddFromHead, containedUnitID)));
                unitID = containerID;
            }
        }

        private static void KeepContainersInMine(IEnumerable<MergeItem> items, MprInfo mineMpr, List<MergeItem> itemsToAdd, List<MergeItem> itemsToRemove, MergeItem item)
        {
            var unitID = item.UnitID;
            while (true)
            {
                // The walk goes up mine's container chain and stops at the first container that
                // has no delete item.
                var containerID = mineMpr.Units[unitID].ContainerID;
                if (unitID == containerID)
                {
                    break;
                }

                // Container (or container::container) is deleted in head, but moved in mine. When accepting mine, retain this container. We can't assume the document is deleted, even
                // while it is deleted in head, since someone might have added things to it in mine that we should retain.
                // Also, we can't assume to have the document contents, since that document might have been added to teamserver after committing our branch changes; when starting merge from teamserver, this merge code wouldn't even detect
                // that that document would be added at all. We have to invent something to retain it, and retaining it as an empty document seems the most logical.
                var deleted = items.FirstOrDefault(i => i.Type == MergeItemType.Delete && i.UnitID == containerID);
                if (deleted == null)
                {
                    break;
                }
                // Removing the delete keeps the container in mine, and the added conflict marks it
                // for later resolution.
                itemsToRemove.Add(deleted);
                itemsToAdd.Add(new MergeItem(MergeItemType.Conflict, containerID, TreeConflictType.ContainerChangedInMineAndRemovedInHead));
                RestoreRequiredModuleUnits(mineMpr, containerID, (containedUnitID) => itemsToRemove.Add(new MergeItem(MergeItemType.Delete, containedUnitID)));
                unitID = containerID;
            }
        }

        private static void RestoreRequiredModuleUnits(MprInfo mprInfo, System.Guid unitID, Action<Guid> handleContainedUnit)
        {
            // Only module units pull their direct children along, because a module without its own
            // units would be incomplete.
            if (mprInfo.Units[unitID].ContainmentName == MODULES_CONTAINMENT_NAME)
            {
                // handle the module's own units except Documents and Folders
                foreach (var u in mprInfo.Units.Values.Where(u => u.ContainerID == unitID && u.ContainmentName != FOLDERS_CONTAINMENT_NAME && u.ContainmentName != DOCUMENTS_CONTAINMENT_NAME))
                {
                    handleContainedUnit(u.UnitID);
                }
            }
        }
    }
}
