/*
 * CanExecute reports whether a git request applies, and Execute returns a value of T or a
 * VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests
{
    internal interface IGitActionRequest<T>
    {
        bool CanExecute { get; }
        Result<T, VersionControlError> Execute();
    }
}
