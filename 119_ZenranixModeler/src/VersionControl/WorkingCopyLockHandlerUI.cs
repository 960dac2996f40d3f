using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl;

/// <summary>
/// Handles a locked working copy.
/// </summary>
[Service]
public class WorkingCopyLockHandlerUI : IWorkingCopyLockHandlerUI
{
    private readonly IVersionControlManager versionControlManager;

    public WorkingCopyLockHandlerUI(IVersionControlManager versionControlManager)
    {
        this.versionControlManager = versionControlManager;
    }

    /// <summary>
    /// Ensures a working copy is not locked, unlocking it when an unlock operation is available.
    /// </summary>
    public bool EnsureWorkingCopyIsNotLocked(string projectDirectory)
    {
        // Systems without an unlock operation have no lock to clear, so they count as not locked.
        var unlockOperationOption = versionControlManager.TryGetOperation<IUnlockWorkingCopyOperation>(projectDirectory);

        if (!unlockOperationOption.HasValue)
        {
            return true;
        }

        var result = unlockOperationOption.Value.Execute(projectDirectory);
 
        // Only a successful unlock returns true; any error result reports the copy as still
        // locked.
        return result.Successful;
    }
}
