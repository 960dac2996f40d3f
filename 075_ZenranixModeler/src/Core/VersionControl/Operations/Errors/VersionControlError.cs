/*
 * Error value for version control operations, holding a required message and optional details. The
 * exception constructor uses the exception's message as the message and its full ToString text as
 * the details.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    public class VersionControlError
    {
        public VersionControlError(Exception exception)
            : this(exception?.Message, exception?.ToString()) { }

        public VersionControlError(string errorMessage)
            : this(errorMessage, null) { }

        public VersionControlError(string errorMessage, string errorDetails)
        {
            // A null message throws ArgumentNullException. This includes building from a null
            // exception, since both null-conditional reads then yield null.
            ErrorMessage = errorMessage ?? throw new ArgumentNullException(nameof(errorMessage));
            ErrorDetails = errorDetails;
        }

        public string ErrorMessage { get; }

        [CanBeNull]
        public string ErrorDetails { get; }
    }
}
