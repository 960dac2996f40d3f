/*
 * One step of the unit merge plan: what to do, which unit, and for Conflict steps which
 * tree-conflict kind. Equality covers all three values, so separately created items match in
 * Distinct and List.Remove.
 */
using System;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.MergeLib.UnitsAlgorithm
{
    public class MergeItem
    {
        public MergeItem(MergeItemType type, Guid unitID, TreeConflictType conflict = TreeConflictType.None)
        {
            Type = type;
            UnitID = unitID;
            Conflict = conflict;
        }

        public MergeItemType Type { get; }
        public Guid UnitID { get; }
        public TreeConflictType Conflict { get; }

        public override bool Equals(object obj)
        {
            var other = obj as MergeItem;
            if (other == null)
                return false;
            return Type == other.Type && UnitID == other.UnitID && Conflict == other.Conflict;
        }

        public override int GetHashCode()
        {
            return Type.GetHashCode() ^ UnitID.GetHashCode() ^ Conflict.GetHashCode();
        }

        public override string ToString()
        {
            // The conflict kind is printed only for Conflict items.
            return $"{UnitID,3} {Type} {(Type == MergeItemType.Conflict ? Conflict.ToString() : "")}";
        }
    }
}
