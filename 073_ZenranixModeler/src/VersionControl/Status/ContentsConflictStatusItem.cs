/*
 * Marks a unit as ContentsConflicted, allows resolving it with either side, and words its details
 * by the kind of unit.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class ContentsConflictStatusItem : ConflictStatusItem
    {
        public ContentsConflictStatusItem(IStorageUnit unit)
            : base(unit)
        {
        }

        public override ProjectStatusKind Status
        {
            get { return ProjectStatusKind.ContentsConflicted; }
        }

        public override LocalizableString Details
        {
            get
            {
                // Folders get the module wording too; every other unit gets the document wording.
                if (unit is Projects.Module || unit is Projects.Folder)
                    return "You made changes to this module that conflict with the repository.";
                else
                    return "You made changes to this document that conflict with the repository.";
            }
        }

        /// <summary>
        /// Together with the inherited CanResolveWithMine, this offers both resolutions.
        /// </summary>
        public override bool CanResolveWithTheirs
        {
            get { return true; }
        }
    }
}
