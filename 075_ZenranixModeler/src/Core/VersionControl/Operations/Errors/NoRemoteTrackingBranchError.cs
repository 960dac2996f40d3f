using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    /// <summary>
    /// Represents an <see cref="Api.Operations.Errors.VersionControlError"/> resulting from the lack of a remote tracking branch.
    /// </summary>
    public class NoRemoteTrackingBranchError : VersionControlError
    {
        /// <summary>
        /// Creates a new instance based on the given message.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        public NoRemoteTrackingBranchError(string errorMessage)
            : base(errorMessage, null)
        {
        }
    }
}
