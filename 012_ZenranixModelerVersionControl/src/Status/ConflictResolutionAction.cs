/*
 * The three actions a user can apply to a conflict: keep mine, take theirs, or mark it resolved,
 * each with Description text.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.VersionControl.Status
{
    internal enum ConflictResolutionAction
    {
        [Description("Resolve using Mine")]
        ResolveUsingMine,

        [Description("Resolve using Theirs")]
        ResolveUsingTheirs,

        [Description("Mark as Resolved")]
        MarkAsResolved,
    }
}
