/*
 * States of the conflict bar: no conflict, conflicted, resolving conflicts, or all conflicts
 * resolved.
 */
namespace Zenranix.Modeler.Core.VersionControl.Status;

public enum ConflictBarState
{
    None,
    Conflicted,
    ResolvingConflicts,
    AllConflictsResolved
}
