/*
 * Wraps an existing version control error in a new error result whose message names the operation
 * that failed.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Extensions
{
    public static class VersionControlErrorExtensions
    {
        public static ErrorResult<VersionControlError> AsResultOf(this VersionControlError originalError, string operation)
        {
            // For example, operation "pull" with message "Timeout." gives "Unable to pull.
            // Timeout."; only ErrorMessage is carried into the new error.
            return NewResult.Error(new VersionControlError("Unable to " + operation + ". " + originalError.ErrorMessage));
        }
    }
}
