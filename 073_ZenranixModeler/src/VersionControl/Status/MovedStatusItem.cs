/*
 * Row for a model unit that was moved; it only fixes the status to Moved and keeps every other
 * behaviour of UnitStatusItem.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class MovedStatusItem : UnitStatusItem
    {
        public MovedStatusItem(IStorageUnit unit) : base(unit)
        {
        }

        public override ProjectStatusKind Status
        {
            get { return ProjectStatusKind.Moved; }
        }
    }
}
