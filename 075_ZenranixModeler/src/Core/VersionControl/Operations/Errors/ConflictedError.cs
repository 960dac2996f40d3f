/*
 * Error for conflicts. The given message is inserted into the conflicts resource format string,
 * and any optional details are passed through unchanged.
 */
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    public class ConflictedError : VersionControlError
    {
        public ConflictedError(string message, string details = null) : base(string.Format(Properties.Resources.ConflictsErrorMessage, message), details)
        {
        }
    }
}
