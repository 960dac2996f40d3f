/*
 * Row for a changed model unit: it reports Modified status and can be reverted.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class ModifiedStatusItem : UnitStatusItem
    {
        public ModifiedStatusItem(IStorageUnit unit) : base(unit)
        {
        }

        public override ProjectStatusKind Status
        {
            get { return ProjectStatusKind.Modified; }
        }

        public override bool CanRevertDocument
        {
            get { return true; }
        }

        public override bool CanGoto()
        {
            // Even when the base allows navigation, a ProjectConversion unit turns it off.
            return base.CanGoto() && !(Unit is ProjectConversion);
        }
    }
}
