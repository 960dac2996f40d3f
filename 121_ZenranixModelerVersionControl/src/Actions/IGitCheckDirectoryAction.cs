/*
 * Checks a directory path, returning an empty success or an error. The local clone request uses it
 * in CanExecute.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitCheckDirectoryAction
    {
        Result<Nothing, VersionControlError> Execute(string directoryPath);
    }
}
