/*
 * Normal starts at 1, so no member has the value 0. Both conflict kinds share the Description text
 * "Conflicted".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.VersionControl.Status
{
    public enum ProjectStatusKind
    {
        Normal = 1,
        Added,
        Deleted,
        Moved,
        Modified,
        [Description("Conflicted")]
        TreeConflicted,
        [Description("Conflicted")]
        ContentsConflicted
    }
}
