/*
 * Fetches into a working directory and returns fetch details or an error. isAutoFetch defaults to
 * false.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitFetchAction
    {
        Result<GitFetchActionResult, VersionControlError> Execute(string workingDirectory, bool isAutoFetch = false);
    }
}
