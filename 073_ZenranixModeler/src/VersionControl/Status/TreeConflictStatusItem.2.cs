/*
 * Status entry for a unit in a tree conflict. Details builds a message from two things: whether
 * the unit is a module, a folder or another document, and which TreeConflictType the unit carries.
 * The message says which side changed, moved or deleted the unit, or that it does not exist
 * locally yet. A conflict type not listed in the switch throws, so adding a new value to the enum
 * requires a new case here.
 */
using System;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class TreeConflictStatusItem : ConflictStatusItem
    {
        public TreeConflictStatusItem(IStorageUnit unit) : base(unit)
        {
        }

        public override ProjectStatusKind Status => ProjectStatusKind.TreeConflicted;

        public override string Details
        {
            get
            {
                // Module is tested before Folder, and anything else is described as "document".
                var unitText =
                    unit is Module ? "module" :
                    unit is Folder ? "folder" :
                    "document";
                switch (unit.TreeConflict)
                {
                    case TreeConflictType.DMVV:
                        return "You changed this " + unitText + " that was deleted in the repository.";
                    case TreeConflictType.DLV:
                        return "The " + unitText + " that was changed in the repository, does not (yet) exist locally.";
                    case TreeConflictType.MVLD:
                        return "You moved this " + unitText + " that was moved to another location in the repository.";
                    case TreeConflictType.ALLM:
                        return "The " + unitText + " in which items were changed in the repository, does not (yet) exist locally.";
                    case TreeConflictType.AVDM:
                        return "You changed items in this " + unitText + " that was deleted in the repository.";
                    default:
                        throw new InvalidOperationException("Unknown tree conflict type: " + unit.TreeConflict);
                }
            }
        }
    }
}
