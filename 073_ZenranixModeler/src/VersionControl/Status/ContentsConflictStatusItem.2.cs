/*
 * Reports a unit whose contents differ both locally and in the repository, and allows resolving
 * the conflict with either side.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class ContentsConflictStatusItem : ConflictStatusItem
    {
        public ContentsConflictStatusItem(IStorageUnit unit) : base(unit)
        {
        }

        public override ProjectStatusKind Status => ProjectStatusKind.DifferencesInBoth;

        public override string Details
        {
            get
            {
                // Picks the noun by runtime type: a Module gives "module", a Folder gives
                // "folder", and anything else falls back to "document".
                string type = (Unit is Module) ? "module" : (Unit is Folder ? "folder" : "document");
                return string.Format("You made changes to this {0} that conflict with the repository.", type);
            }
        }

        public override bool CanResolveWithTheirs => true;
    }
}
