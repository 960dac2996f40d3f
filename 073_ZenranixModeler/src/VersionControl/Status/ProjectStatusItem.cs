/*
 * Abstract base for one row in the version-control status list. Subclasses supply the status, unit
 * ID, type, name, item text and module. The rest have defaults: empty details, every capability
 * off, and icons looked up from the status and the unit type. Identity is status plus unit ID.
 */
using System;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.VersionControl.Status
{
    public abstract class ProjectStatusItem
    {
        public abstract ProjectStatusKind Status { get; }

        public abstract Guid UnitID { get; }

        public abstract Type UnitType { get; }

        public abstract string UnitName { get; }

        public abstract LocalizableString ItemText { get; }

        public abstract string ModuleName { get; }

        public virtual LocalizableString Details { get { return (LocalizableString)""; } }

        public virtual bool CanRevertDocument { get { return false; } }

        public virtual bool CanResolveWithMine { get { return false; } }

        public virtual bool CanResolveWithTheirs { get { return false; } }

        public virtual bool CanCompareFile { get { return false; } }

        /// <summary>
        /// Inherited status is fixed to Normal, so the icon depends only on Status.
        /// </summary>
        public Image EtoStatusIcon { get { return RevStatusUtil.GetEtoIcon(Status, InheritedStatus.Normal); } }

        public virtual Image UnitEtoIcon { get { return IconManager.GetIcon(UnitType); } }

        /// <summary>
        /// Resolved on the first read of IconManager and then shared by all items.
        /// </summary>
        private static readonly Lazy<IIconManager> iconManager =
            new Lazy<IIconManager>(ServiceLocator.ObsoleteResolve<IIconManager>);

        protected static IIconManager IconManager { get { return iconManager.Value;} }

        public virtual bool CanGoto()
        {
            return false;
        }

        public override bool Equals(object obj) {
            var that = obj as ProjectStatusItem;
            if (that == null) {
                return false;
            }
            // Uses as, so items of different subclasses can be equal when their status and unit ID
            // match.
            return Status == that.Status && UnitID == that.UnitID;
        }

        public override int GetHashCode()
        {
            // XOR of the same two values that Equals compares, so equal items hash alike.
            return Status.GetHashCode() ^ UnitID.GetHashCode();
        }
    }
}
