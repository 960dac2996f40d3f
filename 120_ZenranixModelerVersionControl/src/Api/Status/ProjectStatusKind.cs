/*
 * Status of a project file, each value carrying a localizable display label.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.VersionControl.Api.Status {
    public enum ProjectStatusKind {
        /// <summary>
        /// Values start at 1, so default(ProjectStatusKind), which is 0, matches no member.
        /// </summary>
        [LocalizableDescription("Normal", "Project status")]
        Normal = 1,

        [LocalizableDescription("Added", "Project status")]
        Added = 2,

        [LocalizableDescription("Deleted", "Project status")]
        Deleted = 3,

        [LocalizableDescription("Moved", "Project status")]
        Moved = 4,

        [LocalizableDescription("Modified", "Project status")]
        Modified = 5,

        /// <summary>
        /// TreeConflicted and ContentsConflicted both display as Conflicted, so the label alone
        /// does not tell them apart.
        /// </summary>
        [LocalizableDescription("Conflicted", "Project status")]
        TreeConflicted = 6,

        [LocalizableDescription("Conflicted", "Project status")]
        ContentsConflicted = 7,

        // The changes-on-disk list (012 RevChangesOnDiskFormPart) marks files that are new or gone on disk.
        [LocalizableDescription("Unversioned", "Project status")]
        Unversioned = 8,

        [LocalizableDescription("Missing", "Project status")]
        Missing = 9
    }
}
