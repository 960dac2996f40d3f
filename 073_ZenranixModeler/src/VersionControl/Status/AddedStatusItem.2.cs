/*
 * Status entry for a storage unit that reports it as AddedInMine, with all other behaviour
 * inherited from UnitStatusItem.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class AddedStatusItem : UnitStatusItem
    {
        public AddedStatusItem(IStorageUnit unit) : base(unit)
        {
        }

        public override ProjectStatusKind Status => ProjectStatusKind.AddedInMine;
    }
}
