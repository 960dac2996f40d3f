/*
 * Outcome of a working copy upgrade: failure, cancellation by the user, or success.
 */
namespace Zenranix.Modeler.Core.VersionControl.Operations.Results;

public enum UpgradeWorkingCopyResult
{
    Failed,
    UserCancelled,
    Success
}
