/*
 * Version-control status of a project item, numbered from one; both conflict kinds share the
 * description "Conflicted".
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
