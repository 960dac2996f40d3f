/*
 * Converts a Git command-line result into a VersionControlError result, passing the ok value
 * through and downcasting the error value.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git.Extensions;

public static class VersionControlResultExtensions
{
    public static Result<T, VersionControlError> AsVersionControlResult<T>(
        this Result<T, GitCommandLineClientError> result)
    {
        if (result.IsOk)
        {
            return NewResult.Ok(result.OkValue);
        }

        return NewResult.Error(result.ErrorValue.Downcast());
    }
}
