using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    /// <summary>
    /// Represents an <see cref="Api.Operations.Errors.VersionControlError"/> resulting from an <see cref="ErrorResult"/> in the results of a <see cref="IPushResponse"/>.
    /// </summary>
    public class PushError : VersionControlError
    {
        /// <summary>
        /// Creates a new instance based on the given message and details.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="details">The details.</param>
        public PushError(string message, string details)
            : base(message, details)
        {
        }
    }
}
