namespace Zenranix.Modeler.Core.VersionControl.Operations.Results;

/// <summary>
/// Describes conflicts found when a commit is reverted.
/// </summary>
public enum CommitRevertResult
{
    NoConflicts,
    MprConflicts,
    /// <summary>
    /// Only files on disk conflict; the project file is unaffected.
    /// </summary>
    FileSystemOnlyConflicts,
    /// <summary>
    /// The revert ended without completing; there is nothing to read again.
    /// </summary>
    Success,
    /// <summary>
    /// The revert completed and left the project file conflicted.
    /// </summary>
    Conflicted,
    /// <summary>
    /// The revert completed without a project file conflict; the project is read again.
    /// </summary>
    SuccessWithMpkUpdate
}
