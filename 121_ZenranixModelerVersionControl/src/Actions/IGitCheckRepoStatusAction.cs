/*
 * Reports the synchronization status of the repository in a working directory, or a
 * VersionControlError. The Result type is written fully qualified.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitCheckRepoStatusAction
    {
        Zenranix.Modeler.Utility.Result<GitRepositorySynchronizationStatus, VersionControlError> Execute(string workingDirectory);
    }
}
