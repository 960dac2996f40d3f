/*
 * Status entry for a storage unit that reports it as MovedInMine, with everything else inherited
 * from UnitStatusItem.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class MovedStatusItem : UnitStatusItem
    {
        public MovedStatusItem(IStorageUnit unit) : base(unit)
        {
        }

        public override ProjectStatusKind Status => ProjectStatusKind.MovedInMine;
    }
}
