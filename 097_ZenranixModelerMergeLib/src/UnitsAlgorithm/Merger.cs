using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.MergeLib.UnitsAlgorithm
{
    public static class Merger
    {
        /// <summary>
        /// The order of these steps matters: the placeholders added first change which units count
        /// as base units in every later step.
        /// </summary>
        public static IEnumerable<MergeItem> Merge(MprInfo baseMpr, MprInfo headMpr, MprInfo mineMpr)
        {
            var result = new List<MergeItem>();

            PreprocessBaseForTwiceAddedUnits(baseMpr, headMpr, mineMpr, result);

            HandleBaseUnits(baseMpr, headMpr, mineMpr, result);
            HandleNewHeadUnits(baseMpr, headMpr, mineMpr, result);
            HandleMovedMineUnits(baseMpr, headMpr, mineMpr, result);

            return result;
        }

        private static void PreprocessBaseForTwiceAddedUnits(MprInfo baseMpr, MprInfo headMpr, MprInfo mineMpr, List<MergeItem> result)
        {
            // Units added in both head and mine get an empty placeholder in base, so they are merged as changed units.
            foreach (var id in headMpr.Units.Keys.Where(id=>!baseMpr.Units.ContainsKey(id) && mineMpr.Units.ContainsKey(id)))
            {
                // This writes into the caller's base unit list, so the placeholder also affects
                // everything that uses baseMpr after the merge.
                baseMpr.Units.Add(id, new MprUnit(id, System.Guid.Empty, null, TreeConflictType.None, "", null, null));
            }
        }
        private static void HandleBaseUnits(MprInfo baseMpr, MprInfo headMpr, MprInfo mineMpr, List<MergeItem> result)
        {
            foreach (var baseUnitID in baseMpr.Units.Keys)
            {
                var baseUnit = baseMpr.Units[baseUnitID];
                var headUnit = headMpr.Units.ContainsKey(baseUnitID) ? headMpr.Units[baseUnitID] : null;
                var mineUnit = mineMpr.Units.ContainsKey(baseUnitID) ? mineMpr.Units[baseUnitID] : null;

                var mineDeleted = mineUnit == null;
                var mineChangedContents = mineUnit != null && DiffUtil.HaveUnitContentsChanged(baseUnit, mineUnit);
                var mineChangedContainer = (mineUnit != null && mineUnit.ContainerID != baseUnit.ContainerID);

                var headDeleted = (headUnit == null);
                var headChangedContents = headUnit != null && DiffUtil.HaveUnitContentsChanged(baseUnit, headUnit);
                var headChangedContainer = (headUnit != null && headUnit.ContainerID != baseUnit.ContainerID);

                // A unit deleted in both head and mine matches none of the branches below and gets
                // no item.
                if (headDeleted && !mineDeleted)
                {
                    // "Unit deleted in head, changed in mine (#1)" OR
                    // "Unit deleted in head, not changed in mine (#3)"
                    if (mineChangedContents)
                    {
                        result.Add(new MergeItem(MergeItemType.Conflict, baseUnitID, TreeConflictType.UnitRemovedInHead));
                    }
                    else
                    {
                        result.Add(new MergeItem(MergeItemType.Delete, baseUnitID));
                    }
                }

                if (headChangedContents)
                {
                    // Both items are added for the same ID; the postprocessor relies on the
                    // conflict item to restore the unit's containers.
                    if (mineDeleted)
                    {
                        // "Unit deleted in mine, changed in head (#2)"
                        result.Add(new MergeItem(MergeItemType.AddFromHead, baseUnitID));
                        result.Add(new MergeItem(MergeItemType.Conflict, baseUnitID, TreeConflictType.UnitAddedInHeadAndRemovedInMine));
                    }
                    else if (mineChangedContents)
                    {
                        // "Unit changed in both head and in mine"
                        // Only merge when the head and mine contents actually differ
                        if (DiffUtil.HaveUnitContentsChanged(headUnit, mineUnit))
                        {
                            result.Add(new MergeItem(MergeItemType.MergeContents, baseUnitID));
                        }
                    }
                    else
                    {
                        // "Unit changed in head, not in mine (#5)"
                        result.Add(new MergeItem(MergeItemType.UseHeadContents, baseUnitID));
                    }
                }

                if (headChangedContainer)
                {
                    // Moves to the same container on both sides need no item; only different
                    // targets are a conflict.
                    if (mineChangedContainer)
                    {
                        // "Unit changed in both head and in mine (#1)"
                        if (mineUnit.ContainerID != headUnit.ContainerID)
                        {
                            result.Add(new MergeItem(MergeItemType.Conflict, baseUnitID, TreeConflictType.UnitChangedContainerInMineAndHead));
                        }
                    }
                    else if (!mineDeleted)
                    {
                        // "Unit changed in head, not in mine"
                        result.Add(new MergeItem(MergeItemType.UseHeadContainer, baseUnitID));
                        // A container present in base but missing in mine was deleted in mine. The
                        // unit is then marked so that the postprocessor re-adds the container
                        // chain from head.
                        if (baseMpr.Units.ContainsKey(headUnit.ContainerID) && !mineMpr.Units.ContainsKey(headUnit.ContainerID))
                        {
                            // Head moved unit into a container (usually document) that has been deleted in mine
                            // If the container was deleted in mine, the unit is also deleted. If we recreate the document, I think it is more
                            // logic to add it into the document than delete the unit. We (usually) don't delete or move containers between modules
                            result.Add(new MergeItem(MergeItemType.DeleteContainerAdd, baseUnitID));
                        }
                    }
                }
            }

        }

        private static void HandleNewHeadUnits(MprInfo baseMpr, MprInfo headMpr, MprInfo mineMpr, List<MergeItem> result)
        {
            // After the twice-added placeholders, these are units added only in head.
            foreach (var id in headMpr.Units.Keys.Where(id => !baseMpr.Units.ContainsKey(id)))
            {
                var unit = headMpr.Units[id];
                result.Add(new MergeItem(MergeItemType.AddFromHead, id));
                if (baseMpr.Units.ContainsKey(unit.ContainerID) && !mineMpr.Units.ContainsKey(unit.ContainerID))
                {
                    // Head moved unit into a container (usually document) that has been deleted in mine
                    // If the container was deleted in mine, the unit is also deleted. If we recreate the document, I think it is more
                    // logic to add it into the document than delete the unit. We (usually) don't delete or move containers between modules
                    result.Add(new MergeItem(MergeItemType.DeleteContainerAdd, id));
                }
            }
        }

        private static void HandleMovedMineUnits(MprInfo baseMpr, MprInfo headMpr, MprInfo mineMpr, List<MergeItem> result)
        {
            // Every mine unit is checked, including units that were not moved, but only a new
            // container or an added unit counts.
            foreach (var unitID in mineMpr.Units.Keys)
            {
                var mineUnit = mineMpr.Units[unitID];
                var baseUnit = baseMpr.Units.ContainsKey(unitID) ? baseMpr.Units[unitID] : null;

                // A container that is in base but not in head was deleted in head.
                var addParent = baseMpr.Units.ContainsKey(mineUnit.ContainerID) && !headMpr.Units.ContainsKey(mineUnit.ContainerID);
                var changedContainer = baseUnit == null || baseUnit.ContainerID != mineUnit.ContainerID;

                if (addParent && changedContainer)
                {
                    // Mine moved unit into a container (e.g. document) that has been deleted in head
                    // If the container was deleted in head, the unit is also deleted. If we recreate the document, I think it is more
                    // logic to retain it than delete the unit. We (usually) don't delete or move containers between modules
                    result.Add(new MergeItem(MergeItemType.AddDeleteContainer, unitID));

                }
            }
        }
    }
}
