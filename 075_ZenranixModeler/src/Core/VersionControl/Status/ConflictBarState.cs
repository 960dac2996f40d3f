namespace Zenranix.Modeler.Core.VersionControl.Status;

/// <summary>
/// What the conflict bar shows. The conflict state listener and the status bar view model name the
/// same four states in their own words; those names stand beside the built ones.
/// </summary>
public enum ConflictBarState
{
    None,
    Conflicted,
    ResolvingConflicts,
    /// <summary>
    /// All conflicts are resolved; the changes still need to be committed.
    /// </summary>
    AllConflictsResolved,

    /// <summary>The document is not conflicted: the bar is hidden.</summary>
    NoEffect = None,
    Hidden = None,
    /// <summary>Conflicted, and not yet known to the conflict resolution manager.</summary>
    Uninitialized = Conflicted,
    /// <summary>Some conflicts are resolved and some remain.</summary>
    NotResolved = ResolvingConflicts,
    Partial = ResolvingConflicts,
    /// <summary>Every conflict is resolved: the merged version is ready to be accepted.</summary>
    Resolved = AllConflictsResolved,
    Merged = AllConflictsResolved
}
