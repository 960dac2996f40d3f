/*
 * Marks a storage unit as Added; everything apart from Status comes from UnitStatusItem.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class AddedStatusItem : UnitStatusItem
    {
        public AddedStatusItem(IStorageUnit unit)
            : base(unit)
        {
        }

        public override ProjectStatusKind Status
        {
            get { return ProjectStatusKind.Added; }
        }
    }
}
