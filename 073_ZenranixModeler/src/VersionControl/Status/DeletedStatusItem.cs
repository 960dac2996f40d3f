/*
 * Describes a deleted unit entirely from values passed to the constructor rather than from a
 * storage unit, so it derives from ProjectStatusItem and stores the ID, type, name and module name
 * itself. It always allows the document to be reverted.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class DeletedStatusItem : ProjectStatusItem
    {
        private readonly Guid unitID;
        private readonly Type unitType;
        private readonly string unitName;
        private readonly string moduleName;

        /// <summary>
        /// The values are stored as given, without null checks.
        /// </summary>
        public DeletedStatusItem(Guid unitID, Type unitType, string unitName, string moduleName)
        {
            this.unitID = unitID;
            this.unitType = unitType;
            this.unitName = unitName;
            this.moduleName = moduleName;
        }

        public override ProjectStatusKind Status
        {
            get { return ProjectStatusKind.Deleted; }
        }

        public override Guid UnitID
        {
            get { return unitID; }
        }

        public override Type UnitType
        {
            get { return unitType; }
        }

        public override string UnitName
        {
            get { return unitName; }
        }

        public override LocalizableString ItemText
        {
            get
            {
                // When unitName is null or empty, the item is shown by a localized description of
                // its type; otherwise the raw name is passed through Localizations.NotI18n.
                if (string.IsNullOrEmpty(unitName))
                    return LocalizableDescription.Type(unitType);
                else
                    return Localizations.NotI18n(unitName);
            }
        }

        public override string ModuleName
        {
            get { return moduleName; }
        }

        public override bool CanRevertDocument
        {
            get { return true; }
        }
    }
}
