/*
 * Describes a unit deleted locally, which can be reverted. Because the unit object is gone, its
 * ID, type, name and module name are captured at construction and returned as given.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class DeletedStatusItem : ProjectStatusItem
    {
        private readonly Guid unitID;
        private readonly Type unitType;
        private readonly string unitName;
        private readonly string moduleName;

        public DeletedStatusItem(Guid unitID, Type unitType, string unitName, string moduleName)
        {
            this.unitID = unitID;
            this.unitType = unitType;
            this.unitName = unitName;
            this.moduleName = moduleName;
        }

        public override ProjectStatusKind Status => ProjectStatusKind.DeletedInMine;

        public override Guid UnitID => unitID;

        public override Type UnitType => unitType;

        public override string UnitName => unitName;

        /// <summary>
        /// A null or empty name falls back to the description of the unit type wrapped in
        /// parentheses.
        /// </summary>
        public override string ItemText => string.IsNullOrEmpty(unitName) ? "(" + Description.Type(unitType) + ")" : unitName;

        public override string ModuleName => moduleName;

        public override bool CanRevertDocument => true;
    }
}
