/*
 * Reports a unit changed locally that can be reverted; navigation is refused for ProjectConversion
 * units even when the base class would allow it.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects.Conversions;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class ModifiedStatusItem : UnitStatusItem
    {
        public ModifiedStatusItem(IStorageUnit unit) : base(unit)
        {
        }

        public override ProjectStatusKind Status => ProjectStatusKind.DifferencesInMine;

        public override bool CanRevertDocument => true;

        public override bool CanGoto()
        {
            return base.CanGoto() && !(Unit is ProjectConversion);
        }
    }
}
