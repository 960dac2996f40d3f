/*
 * Base for conflicted unit items, allowing resolution with the local version unless a subclass
 * overrides it.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
    public abstract class ConflictStatusItem : UnitStatusItem
    {
        protected ConflictStatusItem(IStorageUnit unit)
            : base(unit)
        {
        }

        public override bool CanResolveWithMine
        {
            get { return true; }
        }
    }
}
