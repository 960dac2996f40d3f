using System;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    /// <summary>
    /// Represents an <see cref="Api.Operations.Errors.VersionControlError"/> resulting from an <see cref="UnauthorizedResult"/> in the results of a <see cref="IPushResponse"/>.
    /// </summary>
    public class AuthenticationError : VersionControlError
    {
        /// <summary>
        /// Creates a new instance based on the given exception which caused this error.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public AuthenticationError(Exception exception)
            : base(exception)
        {
        }
        
        /// <summary>
        /// Creates a new instance based on the given message and details.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="errorDetails">The details.</param>
        public AuthenticationError(string errorMessage, string errorDetails)
            : base(errorMessage, errorDetails)
        {
        }
    }
}
