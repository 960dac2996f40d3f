/*
 * Abstract base for unit conflicts that turns on CanResolveWithMine for every subclass, while
 * subclasses still supply the status.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
    public abstract class ConflictStatusItem : UnitStatusItem
    {
        protected ConflictStatusItem(IStorageUnit unit) : base(unit)
        {
        }

        public override bool CanResolveWithMine => true;
    }
}
