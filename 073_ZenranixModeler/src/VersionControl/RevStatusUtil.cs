/*
 * Maps version-control status to what the project explorer shows. GetMaxStatus folds a unit's
 * conflict flags and its status items into a single status kind. The two GetEtoIcon overloads turn
 * a project status, optionally combined with an inherited status, or a document status into a
 * small icon.
 */
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.Status;
using Wintellect.PowerCollections;
using DocumentStatusKind = Zenranix.Modeler.VersionControl.Status.DocumentStatusKind;
using ProjectStatusKind = Zenranix.Modeler.VersionControl.Api.Status.ProjectStatusKind;

namespace Zenranix.Modeler.VersionControl
{
    public static class RevStatusUtil
    {
        /// <summary>
        /// Precedence is contents conflict, tree conflict, modified, moved, deleted, added, then normal.
        /// Reordering the checks changes the status shown. Conflicts are read from the unit itself,
        /// so they win even without a matching status item.
        /// </summary>
        public static ProjectStatusKind GetMaxStatus(IStorageUnit unit, MultiDictionary<System.Guid, ProjectStatusItem> statusItems)
        {
            if (ConflictUtil.IsConflicted(unit, ProjectStatusKind.ContentsConflicted))
                return ProjectStatusKind.ContentsConflicted;
            if (ConflictUtil.IsConflicted(unit, ProjectStatusKind.TreeConflicted))
                return ProjectStatusKind.TreeConflicted;

            // A key with no items gives an empty collection, so a unit without status items falls
            // through to Normal.
            var items = statusItems[unit.ID];

            // When a unit has several items, for example one Added and one Modified, the earlier
            // check wins and Modified is returned.
            if (items.Any(i => i.Status == ProjectStatusKind.Modified))
                return ProjectStatusKind.Modified;
            if (items.Any(i => i.Status == ProjectStatusKind.Moved))
                return ProjectStatusKind.Moved;

            if (items.Any(i => i.Status == ProjectStatusKind.Deleted))
                return ProjectStatusKind.Deleted;
            if (items.Any(i => i.Status == ProjectStatusKind.Added))
                return ProjectStatusKind.Added;

            return ProjectStatusKind.Normal;
        }

        public static Image GetEtoIcon(ProjectStatusKind status, InheritedStatus inheritedStatus = InheritedStatus.Normal)
        {
            // The inherited status is checked first. An inherited conflict overrides the item's
            // own status, while an inherited change shows the orange bullet only when the item
            // itself is Normal; otherwise the item's own status decides.
            switch (inheritedStatus)
            {
                // With status Added and inherited Change this case does not match, so the Added
                // icon is shown.
                case InheritedStatus.Change when (status == ProjectStatusKind.Normal):
                    return EtoIcons.BulletOrange;
                case InheritedStatus.Conflict:
                    return EtoIcons.ConflictedSmall;
            }
            switch (status)
            {
                case ProjectStatusKind.Added:
                    return EtoIcons.AddSmall;
                case ProjectStatusKind.Deleted:
                    return EtoIcons.DeletedSmall;
                case ProjectStatusKind.Moved:
                    return EtoIcons.ArrowSmallRight;
                case ProjectStatusKind.Modified:
                    return EtoIcons.BulletOrange;
                case ProjectStatusKind.TreeConflicted:
                // Both conflict kinds share one icon.
                case ProjectStatusKind.ContentsConflicted:
                    return EtoIcons.ConflictedSmall;
                default:// Usually ProjectStatusKind.Normal
                    return EtoIcons.RevNormalSmall;
            }
        }
        
        
        /// <summary>
        /// The document statuses handled here include no conflict kinds but add Used, which has its
        /// own icon; any other value gets the normal icon.
        /// </summary>
        public static Image GetEtoIcon(DocumentStatusKind status)
        {
            switch (status)
            {
                case DocumentStatusKind.Added:
                    return EtoIcons.AddSmall;
                case DocumentStatusKind.Deleted:
                    return EtoIcons.DeletedSmall;
                case DocumentStatusKind.Moved:
                    return EtoIcons.ArrowSmallRight;
                case DocumentStatusKind.Modified:
                    return EtoIcons.BulletOrange;
                case DocumentStatusKind.Used:
                    return EtoIcons.UsedSmall;
                default:
                    return EtoIcons.RevNormalSmall;
            }
        }
    }
}
