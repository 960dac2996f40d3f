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
    FileSystemOnlyConflicts
}
