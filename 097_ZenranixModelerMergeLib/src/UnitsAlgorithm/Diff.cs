/*
 * Computes unit-level changes from a base MPR to a new one. Each unit of the new MPR yields Add
 * when base lacks it. Otherwise it yields a Change when the contents hash differs and a Move when
 * the container differs, possibly both. Base units missing from the new MPR are appended as Delete
 * items. DiffItem compares by type and unit ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Modeler.MergeLib.UnitsAlgorithm
{
    public class Differ
    {
        private readonly MprInfo baseMpr;
        private readonly MprInfo newMpr;

        public Differ(MprInfo baseMpr, MprInfo newMpr)
        {
            this.baseMpr = baseMpr;
            this.newMpr = newMpr;
        }

        public List<DiffItem> Diff()
        {
            var result = new List<DiffItem>();

            foreach (var unitID in newMpr.Units.Keys)
            {
                var baseUnit = baseMpr.Units.ContainsKey(unitID) ? baseMpr.Units[unitID] : null;
                var newUnit = newMpr.Units[unitID];

                DiffUnit(result, baseUnit, newUnit);
            }

            // Deletes come after all Add, Change and Move items in the result.
            result.AddRange(baseMpr.Units.Keys.Except(newMpr.Units.Keys)
                .Select(unitID => new DiffItem(DiffItemType.Delete, unitID)));

            return result;
        }

        /// <summary>
        /// For example, a unit with a new hash under the same container adds one Change item, and a
        /// unit both edited and moved adds Change then Move. An unchanged unit adds nothing.
        /// </summary>
        public static void DiffUnit(List<DiffItem> result, MprUnit baseUnit, MprUnit newUnit)
        {
            if (baseUnit == null)
            {
                result.Add(new DiffItem(DiffItemType.Add, newUnit.UnitID));
            }
            else
            {
                if (DiffUtil.HaveUnitContentsChanged(baseUnit, newUnit))
                {
                    result.Add(new DiffItem(DiffItemType.Change, newUnit.UnitID));
                }
                if (baseUnit.ContainerID != newUnit.ContainerID)
                {
                    result.Add(new DiffItem(DiffItemType.Move, newUnit.UnitID));
                }
            }
        }
    }

    public class DiffItem
    {
        public DiffItem(DiffItemType type, Guid unitID)
        {
            Type = type;
            UnitID = unitID;
        }

        public DiffItemType Type { get; private set; }
        public Guid UnitID { get; private set; }

        public bool Equals(DiffItem other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Equals(other.Type, Type) && other.UnitID == UnitID;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An exact type check, so an instance of a derived type never equals a DiffItem.
            if (obj.GetType() != typeof (DiffItem))
            {
                return false;
            }

            return Equals((DiffItem) obj);
        }

        public override int GetHashCode()
        {
            // Multiplying the type hash by 397 before the XOR spreads it over more bits than the
            // ID hash alone would cover.
            return (Type.GetHashCode()*397) ^ UnitID.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Type} {UnitID}";
        }
    }

    internal static class DiffUtil
    {
        public static bool HaveUnitContentsChanged(MprUnit baseUnit, MprUnit newUnit)
        {
            // Contents are compared only by stored hash, never by bytes.
            return baseUnit.ContentsHash != newUnit.ContentsHash;
        }
    }
}
