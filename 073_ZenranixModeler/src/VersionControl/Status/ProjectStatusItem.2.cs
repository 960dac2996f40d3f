/*
 * Abstract base for one row of the version-control status list. Subclasses supply the status kind,
 * unit identity and texts; the base derives the status and unit icons and sets every action flag
 * to disabled by default. Two items are equal when their status and unit ID match.
 */
using System;
using System.Drawing;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.VersionControl.Status
{
    public abstract class ProjectStatusItem
    {
        protected readonly IIconManager iconManager;

        protected ProjectStatusItem()
        {
            // Resolved once for each instance from the service locator, so IIconManager must be
            // registered before any item is built.
            iconManager = ServiceLocator.Resolve<IIconManager>();
        }

        public System.Drawing.Image StatusIcon => RevUtil.GetIcon(Status);

        /// <summary>
        /// Always asks for the Normal inherited-status variant of the icon.
        /// </summary>
        public Eto.Drawing.Image EtoStatusIcon => RevUtil.GetEtoIcon(Status, InheritedStatus.Normal);

        public abstract ProjectStatusKind Status { get; }

        public abstract Guid UnitID { get; }

        public abstract Type UnitType { get; }

        public abstract string UnitName { get; }

        public virtual System.Drawing.Image UnitIcon => iconManager.GetLegacyIcon(UnitType);

        public virtual Eto.Drawing.Image UnitEtoIcon => iconManager.GetIcon(UnitType);

        public abstract string ItemText { get; }

        public abstract string ModuleName { get; }

        public virtual string Details => "";

        public virtual bool CanRevertDocument => false;

        public virtual bool CanResolveWithMine => false;

        public virtual bool CanResolveWithTheirs => false;

        public virtual bool CanGoto()
        {
            return false;
        }

        public override bool Equals(object obj)
        {
            ProjectStatusItem item = obj as ProjectStatusItem;
            if (item == null)
                return false;
            else
                return Status == item.Status && UnitID == item.UnitID;
        }


        public override int GetHashCode()
        {
            // XORs the same two values Equals compares, so equal items get equal hashes.
            return Status.GetHashCode() ^ UnitID.GetHashCode();
        }
    }
}
